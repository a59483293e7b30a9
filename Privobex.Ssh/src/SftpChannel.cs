/*
 * Wraps a native libssh2 SFTP handle and turns each remote file operation into an awaited call
 * made through the owning SshSession, with the channel's cancellation token and native handle
 * passed on every call. Every path string is marshaled first, and the native pointer and length
 * are handed to the library. Streams opened here are kept in a shared list so that disposal can
 * close them before the channel itself is shut down. Certain error codes from SftpException are
 * either swallowed, when the end state already holds, or rethrown as the matching System.IO
 * exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Privobex.Ssh
{
    public sealed class SftpChannel
    {
        /// <summary>
        /// Native SFTP handle that every native call receives; it is shut down only once, in
        /// Dispose(bool).
        /// </summary>
        internal IntPtr sftp;
        /// <summary>
        /// Session through which every native call is run, both asynchronously and, during
        /// shutdown, synchronously.
        /// </summary>
        internal SshSession session;
        /// <summary>
        /// Set only at the end of Dispose(bool); public methods check it before doing any work.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Its token is passed to every session call, so cancelling it during disposal signals any
        /// operation still in progress.
        /// </summary>
        private CancellationTokenSource disposer = new CancellationTokenSource();
        /// <summary>
        /// Open streams; always locked when changed or copied, so that OpenAsync and Dispose can
        /// run on different threads.
        /// </summary>
        internal List<SftpStream> streams = new List<SftpStream>();

        /// <summary>
        /// Created only inside the assembly from an already opened native handle and the session
        /// that owns it.
        /// </summary>
        internal SftpChannel(IntPtr sftp, SshSession session)
        {
            this.sftp = sftp;
            this.session = session;
        }

        /// <summary>
        /// Runs Dispose(false), which skips the managed streams and the token but still shuts down
        /// the native handle.
        /// </summary>
        ~SftpChannel()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Opens with the default PosixFileMode.FromDecimal(755), which is used only when the
        /// remote file is created.
        /// </summary>
        public Task<Stream> OpenAsync(string fileName, FileAccess fileAccess, FileMode fileMode)
        {
            return OpenAsync(fileName, fileAccess, fileMode, PosixFileMode.FromDecimal(755));
        }
        /// <summary>
        /// Converts access and mode into open flags, opens the native handle and wraps it in an
        /// SftpStream registered with this channel.
        /// </summary>
        public async Task<Stream> OpenAsync(string fileName, FileAccess fileAccess, FileMode fileMode, PosixFileMode permissions)
        {
            if (disposed)
                throw new ObjectDisposedException("SftpChannel");

            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName");

            var flags = Convert(fileAccess, fileMode);
            using (var file = new MarshaledString(fileName))
            {
                // The MarshaledString has to stay alive until this await completes, because the
                // lambda passes its pointer to native code.
                var handle = await this.session.InvokeHandleAsync(() => NativeMethods.libssh2_sftp_open_ex(sftp, file.Pointer, file.Length, flags, permissions.OctalValue, 0), disposer.Token, this.sftp).ConfigureAwait(false);
                var stream = new SftpStream(handle, flags, this);
                // Registering the stream means Dispose will close it even if the caller never
                // does.
                lock (this.streams)
                    this.streams.Add(stream);

                return stream;
            }
        }
        /// <summary>
        /// Opens the path as a handle, reads entries until the library reports none are left, and
        /// always closes the handle at the end.
        /// </summary>
        public async Task<IList<SftpFileInfo>> ListDirectoryAsync(string directoryName)
        {
            if (disposed)
                throw new ObjectDisposedException("SftpChannel");

            if (string.IsNullOrEmpty(directoryName))
                throw new ArgumentNullException("directoryName");

            var entries = new List<SftpFileInfo>();

            using (var directory = new MarshaledString(directoryName))
            {
                IntPtr handle;
                try
                {
                    // Error code 2 on open is rethrown as DirectoryNotFoundException, keeping the
                    // original exception as the inner exception.
                    handle = await this.session.InvokeHandleAsync(() => NativeMethods.libssh2_sftp_open_ex(this.sftp, directory.Pointer, directory.Length, NativeMethods.SftpFxf.Read, 0, 1), this.disposer.Token, this.sftp).ConfigureAwait(false);
                }
                catch (SftpException err) when (err.SftpErrorCode == NativeMethods.SFTP_ERROR_NO_SUCH_FILE)
                {
                    throw new DirectoryNotFoundException(err.Message, err);
                }

                try
                {
                    // The name buffer, the long-entry buffer and the attributes buffer are shared
                    // by every iteration; only the name bytes and a copy of the attributes are
                    // kept from each entry.
                    var buffer = new byte[1024];
                    var longentry = new byte[1024];
                    var attrsBuffer = new byte[Marshal.SizeOf(typeof(NativeMethods.SFTP_ATTRIBUTES))];
                    while (true)
                    {
                        // Each buffer is pinned for a single readdir call so that native code can
                        // write to a fixed address, and it is unpinned again in the nested finally
                        // blocks.
                        var attrsHandle = GCHandle.Alloc(attrsBuffer, GCHandleType.Pinned);
                        try
                        {
                            var bufferHandle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
                            try
                            {
                                var longentryHandle = GCHandle.Alloc(longentry, GCHandleType.Pinned);
                                try
                                {
                                    var n = await this.session.InvokeAsync(
                                        () => NativeMethods.libssh2_sftp_readdir_ex(handle, bufferHandle.AddrOfPinnedObject(), new IntPtr(buffer.Length), longentryHandle.AddrOfPinnedObject(), new IntPtr(longentry.Length), attrsHandle.AddrOfPinnedObject()),
                                        this.disposer.Token, this.sftp
                                    ).ConfigureAwait(false);

                                    // The readdir result is the number of name bytes written; a
                                    // result of zero or less ends the listing.
                                    if (n <= 0)
                                        break;

                                    // Only the first n bytes are decoded, so leftovers from a
                                    // longer earlier name in the reused buffer are ignored.
                                    var name = Encoding.UTF8.GetString(buffer, 0, n);
                                    // The "." and ".." entries are left out, so an empty folder
                                    // gives an empty list.
                                    if (name != "." && name != "..")
                                    {
                                        unsafe
                                        {
                                            // Dereferencing copies the attributes struct out of
                                            // the pinned buffer before the next readdir call
                                            // overwrites it.
                                            entries.Add(new SftpFileInfo(name, *(NativeMethods.SFTP_ATTRIBUTES*)attrsHandle.AddrOfPinnedObject()));
                                        }
                                    }
                                }
                                finally
                                {
                                    longentryHandle.Free();
                                }
                            }
                            finally
                            {
                                bufferHandle.Free();
                            }
                        }
                        finally
                        {
                            attrsHandle.Free();
                        }
                    }
                }
                finally
                {
                    NativeMethods.libssh2_sftp_close_handle(handle);
                }
            }

            return entries;
        }
        /// <summary>
        /// Deleting a file that does not exist is treated as success: error code 2 from the unlink
        /// call is swallowed.
        /// </summary>
        public async Task DeleteFileAsync(string fileName)
        {
            if (disposed)
                throw new ObjectDisposedException("SftpChannel");

            using (var file = new MarshaledString(fileName))
            {
                try
                {
                    await this.session.InvokeAsync(() => NativeMethods.libssh2_sftp_unlink_ex(this.sftp, file.Pointer, file.Length), this.disposer.Token, this.sftp).ConfigureAwait(false);
                }
                catch (SftpException err) when (err.SftpErrorCode == NativeMethods.SFTP_ERROR_NO_SUCH_FILE)
                {
                    //if file is already gone this is fine
                    return;
                }
            }
        }

        /// <summary>
        /// Uses the default PosixFileMode.FromDecimal(755).
        /// </summary>
        public Task CreateDirectoryAsync(string path)
        {
            return this.CreateDirectoryAsync(path, PosixFileMode.FromDecimal(755));
        }
        /// <summary>
        /// Creates the folder; when the parent is missing it first creates parents recursively and
        /// then retries once.
        /// </summary>
        public async Task CreateDirectoryAsync(string path, PosixFileMode mode)
        {
            if (disposed)
                throw new ObjectDisposedException("SftpChannel");

            using (var marshaledPath = new MarshaledString(path))
            {
                try
                {
                    // An already existing folder counts as success, so calling this again for the
                    // same path does nothing.
                    await this.session.InvokeAsync(() => NativeMethods.libssh2_sftp_mkdir_ex(this.sftp, marshaledPath.Pointer, marshaledPath.Length, mode.OctalValue), this.disposer.Token, this.sftp).ConfigureAwait(false);
                }
                catch (SftpException exc) when(exc.SftpErrorCode == NativeMethods.SFTP_ERROR_FILE_EXISTS)
                {
                    // simply return
                }
                catch (SftpException exc) when (exc.SftpErrorCode == NativeMethods.SFTP_ERROR_FAILURE)
                {
                    // SFTP version 3, the one libssh2 speaks, has no "file exists" status: servers such as OpenSSH send a plain failure
                    if (!(await this.GetFileInfoAsync(path).ConfigureAwait(false)).IsDirectory)
                        throw;
                }
                catch (SftpException exc) when (exc.SftpErrorCode == NativeMethods.SFTP_ERROR_NO_SUCH_FILE)
                {
                    // create parent directory first to support recursive
                    var parent = GetParentDirectory(path);
                    // For "/a/b/c", a missing "/a/b" is created first, and "/a" before it if
                    // needed. Parents are created through the one-argument overload, so they get
                    // its default mode, not the caller's mode. Once GetParentDirectory returns
                    // null the recursion stops, and the retry below may still throw.
                    if (parent != null)
                        await this.CreateDirectoryAsync(parent).ConfigureAwait(false);
                    // try to create again
                    await this.session.InvokeAsync(() => NativeMethods.libssh2_sftp_mkdir_ex(this.sftp, marshaledPath.Pointer, marshaledPath.Length, mode.OctalValue), this.disposer.Token, this.sftp).ConfigureAwait(false);
                }

            }
        }
        /// <summary>
        /// Only error code 2 is swallowed; any other rmdir failure reaches the caller.
        /// </summary>
        public async Task DeleteDirectoryAsync(string path)
        {
            if (disposed)
                throw new ObjectDisposedException("SftpChannel");

            if (string.IsNullOrEmpty(path))
                throw new ArgumentNullException("path");
            
            using(var marshaledPath = new MarshaledString(path))
            {
                try
                {
                    await this.session.InvokeAsync(() => NativeMethods.libssh2_sftp_rmdir_ex(this.sftp, marshaledPath.Pointer, marshaledPath.Length), this.disposer.Token, this.sftp).ConfigureAwait(false);
                }
                catch(SftpException err) when(err.SftpErrorCode == NativeMethods.SFTP_ERROR_NO_SUCH_FILE)
                {
                    //desired end state is that this path doesn't exist, so fine.
                }
            }
        }
        /// <summary>
        /// The overwrite flag is passed to the library as LIBSSH2_SFTP_RENAME_OVERWRITE when true,
        /// and as zero otherwise.
        /// </summary>
        public async Task RenameAsync(string sourceFileName, string targetFileName, bool overwrite)
        {
            if (disposed)
                throw new ObjectDisposedException("SftpChannel");

            if (string.IsNullOrEmpty(sourceFileName))
                throw new ArgumentNullException("sourceFileName");
            if (string.IsNullOrEmpty(targetFileName))
                throw new ArgumentNullException("targetFileName");

            using (var source = new MarshaledString(sourceFileName))
            using (var dest = new MarshaledString(targetFileName))
                await this.session.InvokeAsync(() => NativeMethods.libssh2_sftp_rename_ex(this.sftp, source.Pointer, source.Length, dest.Pointer, dest.Length, overwrite ? NativeMethods.LIBSSH2_SFTP_RENAME_OVERWRITE : 0), this.disposer.Token, this.sftp).ConfigureAwait(false);
        }
        /// <summary>
        /// Stats the path into a pinned, zero-initialised attributes buffer and wraps a copy of the
        /// result together with the given path.
        /// </summary>
        public async Task<SftpFileInfo> GetFileInfoAsync(string path)
        {
            if (disposed)
                throw new ObjectDisposedException("SftpChannel");

            if (string.IsNullOrEmpty(path))
                throw new ArgumentNullException("path");

            var attrsBuffer = new byte[Marshal.SizeOf(typeof(NativeMethods.SFTP_ATTRIBUTES))];

            using (var marshaledPath = new MarshaledString(path))
            {            
                var attrsHandle = GCHandle.Alloc(attrsBuffer, GCHandleType.Pinned);
                try
                {
                    try
                    {
                        await this.session.InvokeAsync(() => NativeMethods.libssh2_sftp_stat_ex(this.sftp, marshaledPath.Pointer, marshaledPath.Length, NativeMethods.LIBSSH2_SFTP_STAT, attrsHandle.AddrOfPinnedObject()), this.disposer.Token, this.sftp).ConfigureAwait(false);
                        unsafe
                        {
                            // The copy is made before the finally block frees the pin, so the
                            // returned info does not depend on the buffer.
                            return new SftpFileInfo(path, *(NativeMethods.SFTP_ATTRIBUTES*)attrsHandle.AddrOfPinnedObject().ToPointer());
                        }
                    }
                    catch (SftpException err) when (err.SftpErrorCode == NativeMethods.SFTP_ERROR_NO_SUCH_FILE)
                    {
                        // Error code 2 becomes a FileNotFoundException without a message or inner
                        // exception.
                        throw new FileNotFoundException();
                    }
                }
                finally
                {
                    attrsHandle.Free();
                }
            }
        }
        /// <summary>
        /// Returns immediately when neither value is given, so no remote call is made.
        /// </summary>
        public async Task SetFileInfoAsync(string path, DateTime? modifiedTime, PosixFileMode? mode)
        {
            if (disposed)
                throw new ObjectDisposedException("SftpChannel");

            if (string.IsNullOrEmpty(path))
                throw new ArgumentNullException("path");

            if (!modifiedTime.HasValue && !mode.HasValue)
                return;

            // A new byte array is all zeros, so the attributes struct starts with its flags
            // cleared and only the fields flagged below are applied.
            var attrsBuffer = new byte[Marshal.SizeOf(typeof(NativeMethods.SFTP_ATTRIBUTES))];

            using (var marshaledPath = new MarshaledString(path))
            {
                var attrsHandle = GCHandle.Alloc(attrsBuffer, GCHandleType.Pinned);
                try
                {
                    var attrsPointer = attrsHandle.AddrOfPinnedObject();
                    unsafe
                    {
                        var attrs = (NativeMethods.SFTP_ATTRIBUTES*)attrsPointer.ToPointer();

                        if (modifiedTime.HasValue)
                        {
                            var unixTime = SftpFileInfo.ToUnixTime(modifiedTime.Value);
                            attrs->flags |= NativeMethods.SFTP_ATTR_ACMODTIME;
                            // The access and modified times are both set to the same Unix time,
                            // because the flag covers the pair.
                            attrs->mtime = attrs->atime = (uint)unixTime;
                        }
                        if(mode != null)
                        {
                            attrs->flags |= NativeMethods.SFTP_ATTR_PERMISSIONS;
                            // For example, passing only a mode sets just SFTP_ATTR_PERMISSIONS,
                            // and the remote times stay unchanged.
                            attrs->permissions = (uint)mode.Value.OctalValue;
                        }
                    }

                    try
                    {
                        await this.session.InvokeAsync(() => NativeMethods.libssh2_sftp_stat_ex(this.sftp, marshaledPath.Pointer, marshaledPath.Length, NativeMethods.LIBSSH2_SFTP_SETSTAT, attrsPointer), this.disposer.Token, this.sftp).ConfigureAwait(false);
                    }
                    catch (SftpException err) when (err.SftpErrorCode == NativeMethods.SFTP_ERROR_NO_SUCH_FILE)
                    {
                        throw new FileNotFoundException();
                    }
                }
                finally
                {
                    attrsHandle.Free();
                }
            }
        }

        /// <summary>
        /// Internal, so the channel's lifetime is controlled from inside the assembly, and the
        /// finalizer is suppressed once this has run.
        /// </summary>
        internal void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// The disposed flag makes repeated calls do nothing; managed cleanup runs only when
        /// disposing is true.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if(disposing)
                {
                    SftpStream[] streams;
                    // The list is copied and cleared under the lock, and the streams are disposed outside it.
                    lock (this.streams)
                    {
                        streams = this.streams.ToArray();
                        this.streams.Clear();
                    }

                    foreach(var stream in streams)
                    {
                        // Errors from each stream are swallowed so that one failing stream cannot
                        // stop the rest, or the native shutdown, from running.
                        try { stream?.Dispose(); } catch { }
                    }

                    // The token is cancelled before it is disposed, so pending session calls can
                    // see the cancellation.
                    this.disposer.Cancel();
                    this.disposer.Dispose();
                }

                // Runs synchronously on both the dispose and the finalizer path.
                this.session.Invoke(() => NativeMethods.libssh2_sftp_shutdown(this.sftp), sftp: this.sftp);
                this.disposed = true;
            }
        }

        /// <summary>
        /// Trims trailing slashes and cuts at the last slash: "/a/b/c/" gives "/a/b", while "/a"
        /// and "a" both give null because the slash index is 0 or -1.
        /// </summary>
        private static string GetParentDirectory(string path)
        {
            path = path.TrimEnd('/');
            var index = path.LastIndexOf('/');
            if (index > 0)
                return path.Substring(0, index);

            return null;
        }

        /// <summary>
        /// Read and Write bits are taken from the access value and one mode flag set is added;
        /// ReadWrite with OpenOrCreate gives Read, Write and Create together.
        /// </summary>
        private static NativeMethods.SftpFxf Convert(FileAccess access, FileMode mode)
        {
            NativeMethods.SftpFxf flags = NativeMethods.SftpFxf.Clear;

            if ((access & FileAccess.Read) != 0)
                flags |= NativeMethods.SftpFxf.Read;

            if ((access & FileAccess.Write) != 0)
                flags |= NativeMethods.SftpFxf.Write;

            switch (mode)
            {
                case FileMode.Open:
                    flags |= NativeMethods.SftpFxf.Exclusive;
                    break;

                case FileMode.Append:
                    flags |= NativeMethods.SftpFxf.Append;
                    break;

                case FileMode.CreateNew:
                    flags |= NativeMethods.SftpFxf.Create | NativeMethods.SftpFxf.Exclusive;
                    break;

                case FileMode.Create:
                    flags |= NativeMethods.SftpFxf.Create | NativeMethods.SftpFxf.Truncate;
                    break;

                case FileMode.OpenOrCreate:
                    flags |= NativeMethods.SftpFxf.Create;
                    break;

                // FileMode.Truncate, and any value not handled above, is rejected here.
                default:
                    throw new ArgumentException("Invalid file mode.");
            }

            return flags;
        }
    }
}
