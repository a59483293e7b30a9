/*
 * Asks the agent for a byte range of an opened file and carries the bytes back with a length
 * prefix. The request is the 16-byte id, an 8-byte offset and a 4-byte count. The response's own
 * prefix, not Length, tells the reader how many bytes follow.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace Privobex.Agents.Commands
{
    /// <summary>
    /// Reads up to Length bytes at Offset from a file that <see cref="FileOpenCommand"/> opened.
    /// </summary>
    [AgentCommand(21)]
    internal sealed class FileReadCommand : AgentCommand<byte[]>
    {
        public Guid FileId { get; set; }
        public long Offset { get; set; }
        public int Length { get; set; }

        public override Task<byte[]> GetResponseAsync()
        {
            return RemoteFileHost.ReadFileAsync(this.FileId, this.Offset, this.Length);
        }

        protected override void Serialize(Stream stream)
        {
            var writer = new BinaryWriter(stream);
            writer.Write(this.FileId.ToByteArray());
            writer.Write(this.Offset);
            writer.Write(this.Length);
        }
        protected override void Deserialize(Stream stream)
        {
            var reader = new BinaryReader(stream);
            this.FileId = new Guid(reader.ReadBytes(16));
            this.Offset = reader.ReadInt64();
            this.Length = reader.ReadInt32();
        }
        public override void SerializeResponse(Stream stream, byte[] result)
        {
            var writer = new BinaryWriter(stream);
            // Prefixed with the actual count, so DeserializeResponse reads exactly that many
            // bytes.
            writer.Write(result.Length);
            writer.Write(result);
        }
        public override byte[] DeserializeResponse(Stream stream)
        {
            var reader = new BinaryReader(stream);
            // BinaryReader.ReadBytes returns fewer bytes, without throwing, if the stream ends
            // early.
            return reader.ReadBytes(reader.ReadInt32());
        }
    }
}
