using System;
using System.IO;

namespace Privobex.Agents
{
    /// <summary>
    /// A view of another stream that starts at a fixed offset: position 0 here is that offset there, and the
    /// length is what lies beyond it. Disposing the view leaves the underlying stream open.
    /// </summary>
    internal sealed class OffsetStream : Stream
    {
        private readonly Stream stream;
        private readonly long offset;

        public OffsetStream(Stream stream, long offset)
        {
            this.stream = stream ?? throw new ArgumentNullException(nameof(stream));
            this.offset = offset;
        }

        public override bool CanRead => this.stream.CanRead;
        public override bool CanSeek => this.stream.CanSeek;
        public override bool CanWrite => this.stream.CanWrite;
        public override long Length => this.stream.Length - this.offset;
        public override long Position
        {
            get => this.stream.Position - this.offset;
            set => this.stream.Position = value + this.offset;
        }

        public override void Flush() => this.stream.Flush();
        public override int Read(byte[] buffer, int offset, int count) => this.stream.Read(buffer, offset, count);
        public override void Write(byte[] buffer, int offset, int count) => this.stream.Write(buffer, offset, count);
        public override void SetLength(long value) => this.stream.SetLength(value + this.offset);
        public override long Seek(long offset, SeekOrigin origin)
        {
            switch (origin)
            {
                case SeekOrigin.Begin:
                    return this.stream.Seek(offset + this.offset, SeekOrigin.Begin) - this.offset;
                default:
                    return this.stream.Seek(offset, origin) - this.offset;
            }
        }
    }
}
