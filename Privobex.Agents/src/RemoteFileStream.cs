/*
 * Presents a file held open on an agent as a seekable Stream. Every read, write, resize and close
 * is sent to the agent as a command that carries the file id. The position is kept on this side,
 * so seeking needs no round trip. The synchronous members block on the async ones. Disposal sends
 * the close command once and ignores any error from it.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Privobex.Agents
{
    internal sealed class RemoteFileStream : Stream
    {
        private PrivobexAgentClient agent;
        private Guid fileId;
        private FileAccess fileAccess;
        /// <summary>
        /// Kept only on this side: each read or write sends it as the offset, then moves it forward
        /// by the number of bytes transferred.
        /// </summary>
        private long currentPosition;
        /// <summary>
        /// Set by the constructor, changed by SetLength and grown by writing past the end; Seek
        /// from End uses it.
        /// </summary>
        private long fileLength;
        private bool disposed;

        public RemoteFileStream(PrivobexAgentClient agent, Guid fileId, long fileLength, FileAccess fileAccess, long position)
        {
            this.agent = agent;
            this.fileId = fileId;
            this.fileLength = fileLength;
            this.fileAccess = fileAccess;
            this.currentPosition = position;
        }

        public override bool CanRead { get { return (this.fileAccess & FileAccess.Read) != 0; } }
        public override bool CanWrite { get { return (this.fileAccess & FileAccess.Write) != 0; } }
        public override bool CanSeek { get { return true; } }
        public override long Length { get { return this.fileLength; } }
        public override long Position
        {
            get
            {
                return this.currentPosition;
            }
            set
            {
                this.Seek(value, SeekOrigin.Begin);
            }
        }

        /// <summary>
        /// Nothing is buffered here, so flushing has nothing to do.
        /// </summary>
        public override void Flush()
        {
        }
        public override Task FlushAsync(CancellationToken cancellationToken)
        {
            return Task.FromResult<object>(null);
        }
        public override int Read(byte[] buffer, int offset, int count)
        {
            return Privobex.TaskExtensions.Result(this.ReadAsync(buffer, offset, count));
        }
        public async override Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
        {
            // Asks the agent for count bytes at the current position; the reply may hold fewer,
            // and only what arrives is copied and counted.
            var data = await this.agent.ExecuteCommandAsync(
                new Commands.FileReadCommand
                {
                    FileId = this.fileId,
                    Offset = this.currentPosition,
                    Length = count
                }
            ).ConfigureAwait(false);

            // Advancing by the length returned rather than by count keeps the position right after
            // a short read: if a 4096-byte request at position 10000 returns 2000 bytes, the
            // position becomes 12000.
            this.currentPosition += data.Length;

            // An empty reply leaves the caller's buffer untouched and returns 0.
            if (data.Length > 0)
            {
                Buffer.BlockCopy(data, 0, buffer, offset, data.Length);
            }

            return data.Length;
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            long newPosition;
            // Only the new position is computed and stored, with no bounds check and no call to
            // the agent; it takes effect as the offset of the next read or write. For example,
            // with a length of 500, Seek(-100, End) gives 400.
            switch (origin)
            {
                case SeekOrigin.Begin:
                    newPosition = offset;
                    break;
                case SeekOrigin.Current:
                    newPosition = this.currentPosition + offset;
                    break;
                case SeekOrigin.End:
                    newPosition = this.fileLength + offset;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            this.currentPosition = newPosition;
            return this.currentPosition;
        }
        public override void SetLength(long value)
        {
            // If the length is unchanged, no command is sent to the agent.
            if (value != this.fileLength)
            {
                this.agent.ExecuteCommandAsync(
                    new Commands.FileSetLengthCommand
                    {
                        FileId = this.fileId,
                        Length = value
                    }
                ).WaitAndUnwrapExceptions();

                // This runs only after the agent call returns without throwing, so a failed resize
                // leaves the old length in place.
                this.fileLength = value;
            }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            this.WriteAsync(buffer, offset, count).WaitAndUnwrapExceptions();
        }
        public async override Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
        {
            // The data is written at the current position. The position advances by the full count
            // only after the agent finishes the command.
            await this.agent.ExecuteCommandAsync(
                new Commands.FileWriteCommand
                {
                    FileId = this.fileId,
                    Offset = this.currentPosition,
                    Data = new ArraySegment<byte>(buffer, offset, count)
                }
            ).ConfigureAwait(false);

            this.currentPosition += count;
            if (this.currentPosition > this.fileLength)
                this.fileLength = this.currentPosition;
        }

        protected override void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls send the close command only once.
            if (disposing && !this.disposed)
            {
                this.disposed = true;

                try
                {
                    // Any exception from the close command is caught and dropped, so disposing
                    // never throws because of the agent.
                    this.agent.ExecuteCommandAsync(
                        new Commands.FileCloseCommand
                        {
                            FileId = this.fileId
                        }
                    ).WaitAndUnwrapExceptions();
                }
                catch
                {
                }
            }

            base.Dispose(disposing);
        }
    }
}
