/*
 * Carries a file id, an offset and a block of bytes to the agent, which writes them through
 * RemoteFileHost. The data travels as a 4-byte count followed by the bytes. The agent rebuilds it
 * as a segment over a fresh array that starts at index zero.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace Privobex.Agents.Commands
{
    /// <summary>
    /// Writes Data at Offset into a file that <see cref="FileOpenCommand"/> opened.
    /// </summary>
    [AgentCommand(22)]
    internal sealed class FileWriteCommand : AgentCommand
    {
        public Guid FileId { get; set; }
        public long Offset { get; set; }
        public ArraySegment<byte> Data { get; set; }

        public override Task ExecuteAsync()
        {
            return RemoteFileHost.WriteFileAsync(this.FileId, this.Offset, this.Data);
        }

        protected override void Serialize(Stream stream)
        {
            var writer = new BinaryWriter(stream);
            writer.Write(this.FileId.ToByteArray());
            writer.Write(this.Offset);
            writer.Write(this.Data.Count);
            // Writes only the segment's Count bytes from its Offset, not the whole backing array.
            writer.Write(this.Data.Array, this.Data.Offset, this.Data.Count);
        }
        protected override void Deserialize(Stream stream)
        {
            var reader = new BinaryReader(stream);
            this.FileId = new Guid(reader.ReadBytes(16));
            this.Offset = reader.ReadInt64();
            this.Data = new ArraySegment<byte>(reader.ReadBytes(reader.ReadInt32()));
        }
    }
}
