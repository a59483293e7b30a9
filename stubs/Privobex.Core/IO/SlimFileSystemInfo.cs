// Stands in for the maker's support library: a serializable snapshot of a file or directory's properties.
using System;
using System.IO;

namespace Privobex.IO
{
    [Serializable]
    public abstract partial class SlimFileSystemInfo
    {
        protected SlimFileSystemInfo(FileSystemInfo info)
        {
            this.Name = info.Name;
            this.FullName = info.FullName;
            this.LastWriteTimeUtc = info.LastWriteTimeUtc;
            this.Attributes = info.Attributes;
        }

        public string Name { get; }
        public string FullName { get; }
        public DateTime LastWriteTimeUtc { get; }
        public FileAttributes Attributes { get; }
    }

    [Serializable]
    public sealed partial class SlimFileInfo : SlimFileSystemInfo
    {
        public SlimFileInfo(FileInfo info)
            : base(info)
        {
            this.Size = info.Length;
        }

        public long Size { get; }
    }

    [Serializable]
    public sealed partial class SlimDirectoryInfo : SlimFileSystemInfo
    {
        public SlimDirectoryInfo(DirectoryInfo info)
            : base(info)
        {
        }
    }
}
