/*
 * Sends a file id and a new length, as 16 raw bytes and an 8-byte integer. The agent applies the
 * length through RemoteFileHost, and the command produces no response data of its own.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace Privobex.Agents.Commands
{
    /// <summary>
    /// Sets the length of a file that <see cref="FileOpenCommand"/> opened.
    /// </summary>
    [AgentCommand(23)]
    internal sealed class FileSetLengthCommand : AgentCommand
    {
        public Guid FileId { get; set; }
        public long Length { get; set; }

        public override Task ExecuteAsync()
        {
            // Runs synchronously; the returned task is already complete.
            RemoteFileHost.SetFileLength(this.FileId, this.Length);
            return Task.FromResult<object>(null);
        }

        protected override void Serialize(Stream stream)
        {
            var writer = new BinaryWriter(stream);
            writer.Write(this.FileId.ToByteArray());
            writer.Write(this.Length);
        }
        protected override void Deserialize(Stream stream)
        {
            var reader = new BinaryReader(stream);
            this.FileId = new Guid(reader.ReadBytes(16));
            this.Length = reader.ReadInt64();
        }
    }
}
