using System;
using System.IO;
using System.Threading.Tasks;
using Privobex.IO;

namespace Privobex.Agents
{
    internal sealed class OpenHostedFile : IDisposable
    {
        private FileStream fileStream;
        private long position;
        private bool disposed;

        private OpenHostedFile(FileStream fileStream)
        {
            this.fileStream = fileStream;
            this.position = fileStream.Position;
        }

        public long Length => this.fileStream.Length;

        public async Task<byte[]> ReadAsync(long offset, int length)
        {
            if (offset != this.position)
            {
                this.fileStream.Position = offset;
                this.position = offset;
            }

            var buffer = new byte[length];
            var read = await this.fileStream.ReadAsync(buffer, 0, length).ConfigureAwait(false);
            if (read < buffer.Length)
                Array.Resize(ref buffer, read);

            this.position += read;
            return buffer;
        }
        public async Task WriteAsync(long offset, byte[] data, int dataOffset, int count)
        {
            if (offset != this.position)
            {
                this.fileStream.Position = offset;
                this.position = offset;
            }

            await this.fileStream.WriteAsync(data, dataOffset, count).ConfigureAwait(false);
            this.position += count;
        }
        public void SetLength(long length)
        {
            this.fileStream.SetLength(length);
        }

        public void Dispose()
        {
            if (!this.disposed)
            {
                this.fileStream?.Dispose();
                this.disposed = true;
            }
        }

        public static OpenHostedFile Open(string fileName, FileMode fileMode, FileAccess fileAccess, FileShare fileShare)
        {
            return new OpenHostedFile(FileEx.Open(fileName, fileMode, fileAccess, fileShare, FileOptions.Asynchronous));
        }
    }
}
