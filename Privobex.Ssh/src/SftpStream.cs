using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

namespace Privobex.Ssh
{
    /// <summary>
    /// Represents a stream to read from and write to a remote file.
    /// This type is not thread safe.
    /// </summary>
    internal sealed class SftpStream : Stream
    {
        private IntPtr handle;
        private SftpChannel sftpChannel;
        private NativeMethods.SftpFxf fxf;
        private bool disposed;
        private CancellationTokenSource disposer = new CancellationTokenSource();

        public SftpStream(IntPtr handle, NativeMethods.SftpFxf fxf, SftpChannel sftpChannel)
        {
            this.handle = handle;
            this.fxf = fxf;
            this.sftpChannel = sftpChannel;
        }
        /// <summary>
        /// Gets a value indicating whether this stream can read.
        /// </summary>
        public override bool CanRead
        {
            get { return (this.fxf & NativeMethods.SftpFxf.Read) != 0; }
        }
        /// <summary>
        /// Gets a value indicating whether this stream can write.
        /// </summary>
        public override bool CanWrite
        {
            get { return (this.fxf & NativeMethods.SftpFxf.Write) != 0; }
        }
        /// <summary>
        /// Gets a value indicating whether this stream can seek.
        /// </summary>
        public override bool CanSeek
        {
            get { return true; }
        }
        /// <summary>
        /// Gets a value indicating the length of the remote file this stream represents.
        /// </summary>
        public override unsafe long Length
        {
            get
            {
                if (this.disposed)
                    throw new ObjectDisposedException("SftpStream");

                var attrs = new NativeMethods.SFTP_ATTRIBUTES();
                var attrsPtr = new IntPtr(&attrs);
                this.Session.Invoke(() => NativeMethods.libssh2_sftp_fstat_ex(this.handle, attrsPtr, NativeMethods.SftpFstatType.Stat), this.disposer.Token, this.Sftp);

                return attrs.filesize;
            }
        }
        /// <summary>
        /// Gets or sets the position in the stream at which the next read or write will occur.
        /// </summary>
        public override long Position
        {
            get
            {
                if (this.disposed)
                    throw new ObjectDisposedException("SftpStream");

                return NativeMethods.libssh2_sftp_tell64(this.handle);
            }
            set
            {
                if (this.disposed)
                    throw new ObjectDisposedException("SftpStream");

                NativeMethods.libssh2_sftp_seek64(this.handle, value);
            }
        }

        private IntPtr Sftp { get { return this.sftpChannel.sftp; } }
        private SshSession Session { get { return this.sftpChannel.session; } }

        /// <summary>
        /// Clears all buffers for this stream and calls <see cref="Stream.Flush()"/>.
        /// </summary>
        public override void Flush()
        {
            if (this.disposed)
                throw new ObjectDisposedException("SftpStream");

            // nothing for libssh2 to flush
        }
        /// <summary>
        /// Asynchronously reads a sequence of bytes from the current stream and advances the position within the stream by the number of bytes read.
        /// </summary>
        /// <param name="buffer">
        /// An array of bytes. When this method returns, the buffer contains the specified byte array with the values between offset and (offset + count - 1) replaced by the bytes read from the current source.
        /// </param>
        /// <param name="offset">The zero-based byte offset in buffer at which to begin storing the data read from the current stream.</param>
        /// <param name="count">The maximum number of bytes to be read from the current stream.</param>
        /// <param name="cancellationToken">A cancellation token which can be used to cancel the asynchronous operation.</param>
        /// <returns>A <see cref="Task{T}"/> representing the asychronous operation. When complete, the value's result is the total number of bytes read into the buffer. This can be less than the number of bytes requested if that many bytes are not currently available, or zero (0) if the end of the stream has been reached.</returns>
        public override async Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
        {
            CheckArguments(buffer, offset, count);

            if (this.disposed)
                throw new ObjectDisposedException("SftpStream");
            if (count == 0)
                return 0;

            using (var combinedTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, this.disposer.Token))
            {
                var bufferHandle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
                try
                {
                    var length = await this.Session.InvokeAsync(
                        () =>
                        (
                            NativeMethods.libssh2_sftp_read(this.handle, IntPtr.Add(bufferHandle.AddrOfPinnedObject(), offset), (IntPtr)count)
                        ),
                        combinedTokenSource.Token,
                        this.Sftp
                    ).ConfigureAwait(false);

                    return length.ToInt32();
                }
                finally
                {
                    bufferHandle.Free();
                }
            }
        }
        /// <summary>
        /// Asynchronously writes a sequence of bytes to the current stream and advances the current position within this stream by the number of bytes written.
        /// </summary>
        /// <param name="buffer">An array of bytes. This method copies count bytes from buffer to the current stream.</param>
        /// <param name="offset">The zero-based byte offset in buffer at which to begin copying bytes to the current stream.</param>
        /// <param name="count">The number of bytes to be written to the current stream.</param>
        /// <param name="cancellationToken">A cancellation token which can be used to cancel the asynchronous operation.</param>
        /// <returns>A <see cref="Task"/> representing the asychronous operation.</returns>
        public override async Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
        {
            CheckArguments(buffer, offset, count);

            if (this.disposed)
                throw new ObjectDisposedException("SftpStream");
            if (count == 0)
                return;

            using (var combinedTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, this.disposer.Token))
            {
                var bufferHandle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
                try
                {
                    for (var written = 0; written < count; )
                    written += (await this.Session.InvokeAsync(
                        () =>
                        (
                            NativeMethods.libssh2_sftp_write(this.handle, IntPtr.Add(bufferHandle.AddrOfPinnedObject(), offset + written), (IntPtr)(count - written))
                        ),
                        combinedTokenSource.Token,
                        this.Sftp
                    ).ConfigureAwait(false)).ToInt32();
                }
                finally
                {
                    bufferHandle.Free();
                }
            }
        }
        /// <summary>
        /// Reads a sequence of bytes from the current stream and advances the position within the stream by the number of bytes read.
        /// </summary>
        /// <param name="buffer">
        /// An array of bytes. When this method returns, the buffer contains the specified byte array with the values between offset and (offset + count - 1) replaced by the bytes read from the current source.
        /// </param>
        /// <param name="offset">The zero-based byte offset in buffer at which to begin storing the data read from the current stream.</param>
        /// <param name="count">The maximum number of bytes to be read from the current stream.</param>
        /// <returns>
        /// The total number of bytes read into the buffer. This can be less than the number
        /// of bytes requested if that many bytes are not currently available, or zero (0)
        /// if the end of the stream has been reached.
        /// </returns>
        public override int Read(byte[] buffer, int offset, int count)
        {
            CheckArguments(buffer, offset, count);

            if (this.disposed)
                throw new ObjectDisposedException("SftpStream");
            if (count == 0)
                return 0;

            var bufferHandle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            try
            {
                var length = this.Session.Invoke(
                    () =>
                    (
                        NativeMethods.libssh2_sftp_read(this.handle, IntPtr.Add(bufferHandle.AddrOfPinnedObject(), offset), (IntPtr)count)
                    ),
                    this.disposer.Token,
                    this.Sftp
                );

                return length.ToInt32();
            }
            finally
            {
                bufferHandle.Free();
            }
        }
        /// <summary>
        /// Reads a byte from the stream and advances the position within the stream by one byte, or returns -1 if at the end of the stream.
        /// </summary>
        /// <returns>The unsigned byte cast to an <see cref="int"/>, or -1 if at the end of the stream.</returns>
        public override unsafe int ReadByte()
        {
            if (this.disposed)
                throw new ObjectDisposedException("SftpStream");

            byte b;
            var length = NativeMethods.libssh2_sftp_read(this.handle, new IntPtr(&b), (IntPtr)1).ToInt32();
            if (length == 1)
                return b;
            else if (length == (int)NativeMethods.ErrorCode.Again)
                return base.ReadByte();
            else if (length < 0)
                throw new SshException(length);
            else
                return -1;
        }
        /// <summary>
        /// Writes a sequence of bytes to the current stream and advances the current position within this stream by the number of bytes written.
        /// </summary>
        /// <param name="buffer">An array of bytes. This method copies count bytes from buffer to the current stream.</param>
        /// <param name="offset">The zero-based byte offset in buffer at which to begin copying bytes to the current stream.</param>
        /// <param name="count">The number of bytes to be written to the current stream.</param>
        public override void Write(byte[] buffer, int offset, int count)
        {
            CheckArguments(buffer, offset, count);

            if (this.disposed)
                throw new ObjectDisposedException("SftpStream");
            if (count == 0)
                return;

            var bufferHandle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            try
            {
                for (var written = 0; written < count; )
                written += this.Session.Invoke(
                    () =>
                    (
                        NativeMethods.libssh2_sftp_write(this.handle, IntPtr.Add(bufferHandle.AddrOfPinnedObject(), offset + written), (IntPtr)(count - written))
                    ),
                    this.disposer.Token,
                    this.Sftp
                ).ToInt32();
            }
            finally
            {
                bufferHandle.Free();
            }
        }
        /// <summary>
        /// Writes a byte to the current position in the stream and advances the position within the stream by one byte.
        /// </summary>
        /// <param name="value">The byte to write to the stream.</param>
        public override unsafe void WriteByte(byte value)
        {
            if (this.disposed)
                throw new ObjectDisposedException("SftpStream");

            if (NativeMethods.libssh2_sftp_write(this.handle, new IntPtr(&value), (IntPtr)1) != (IntPtr)1)
                base.WriteByte(value);
        }
        /// <summary>
        /// Sets the position within the current stream to the specified value.
        /// </summary>
        /// <param name="offset">The new position within the stream. This is relative to the origin parameter, and can be negative.</param>
        /// <param name="origin">A value of type SeekOrigin, which acts as the seek reference point.</param>
        public override long Seek(long offset, SeekOrigin origin)
        {
            if (this.disposed)
                throw new ObjectDisposedException("SftpStream");

            switch (origin)
            {
                case SeekOrigin.Begin:
                    this.Position = offset;
                    break;
                case SeekOrigin.Current:
                    this.Position += offset;
                    break;
                case SeekOrigin.End:
                    this.Position = this.Length + offset;
                    break;

                default:
                    throw new ArgumentOutOfRangeException("origin");
            }

            return this.Position;
        }
        /// <summary>
        /// Sets the length of this stream.
        /// </summary>
        /// <param name="value">The desired length of the current stream in bytes.</param>
        public override unsafe void SetLength(long value)
        {
            if (value < 0)
                throw new ArgumentOutOfRangeException("value");
            if (this.disposed)
                throw new ObjectDisposedException("SftpStream");

            var attrs = new NativeMethods.SFTP_ATTRIBUTES
            {
                flags = NativeMethods.SFTP_ATTR_SIZE,
                filesize = value
            };
            var attrsPtr = new IntPtr(&attrs);
            this.Session.Invoke(() => NativeMethods.libssh2_sftp_fstat_ex(this.handle, attrsPtr, NativeMethods.SftpFstatType.SetStat), this.disposer.Token, this.Sftp);
        }
        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="Stream"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    lock (this.sftpChannel.streams)
                        this.sftpChannel.streams.Remove(this);

                    this.disposer.Cancel();
                    this.Session.Invoke(() => NativeMethods.libssh2_sftp_close_handle(this.handle), CancellationToken.None, this.Sftp);
                }

                this.disposed = true;
            }

            base.Dispose(disposing);
        }

        private static void CheckArguments(byte[] buffer, int offset, int count)
        {
            if (buffer == null)
                throw new ArgumentNullException("buffer");
            if (offset < 0 || offset > buffer.Length)
                throw new ArgumentOutOfRangeException("buffer");
            if (count < 0)
                throw new ArgumentOutOfRangeException("count");
            if (offset + count > buffer.Length)
                throw new ArgumentException("The size of offset + count exceeds the buffer length.");
        }
    }
}
