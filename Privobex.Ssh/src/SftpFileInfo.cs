using System;

namespace Privobex.Ssh
{
    /// <summary>
    /// Information about a remote file or directory.
    /// </summary>
    [Serializable]
    public sealed class SftpFileInfo
    {
        private const ulong S_IFMT = 0xF000;
        private const ulong S_IFDIR = 0x4000;
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        internal SftpFileInfo(string name, NativeMethods.SFTP_ATTRIBUTES attributes)
        {
            this.Name = name;
            this.Size = attributes.filesize;
            this.LastWriteTime = UnixEpoch.AddSeconds(attributes.mtime);
            this.Permissions = new PosixFileMode((int)(attributes.permissions & 0xFFF));
            this.IsDirectory = (attributes.permissions & S_IFMT) == S_IFDIR;
        }

        /// <summary>
        /// Gets the name of the entry, or the path that was asked for.
        /// </summary>
        public string Name { get; }
        /// <summary>
        /// Gets the size in bytes.
        /// </summary>
        public long Size { get; }
        /// <summary>
        /// Gets the time of the last modification (UTC).
        /// </summary>
        public DateTime LastWriteTime { get; }
        /// <summary>
        /// Gets the permission bits.
        /// </summary>
        public PosixFileMode Permissions { get; }
        /// <summary>
        /// Gets a value indicating whether the entry is a directory.
        /// </summary>
        public bool IsDirectory { get; }

        internal static long ToUnixTime(DateTime dateTime) => (long)(dateTime.ToUniversalTime() - UnixEpoch).TotalSeconds;
    }
}
