/*
 * Carries a file name and three open options to the agent, where RemoteFileHost opens the file and
 * returns an id and a length. Later file commands address the file by that id. Serialize and
 * Deserialize mirror each other, as do SerializeResponse and DeserializeResponse, so the field
 * order must be changed on both sides together.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace Privobex.Agents.Commands
{
    /// <summary>
    /// Opens a file on the agent through <see cref="RemoteFileHost"/>; the response is the file's id and length.
    /// </summary>
    [AgentCommand(20)]
    internal sealed class FileOpenCommand : AgentCommand<Tuple<Guid, long>>
    {
        public string FileName { get; set; }
        public FileMode FileMode { get; set; }
        public FileAccess FileAccess { get; set; }
        public FileShare FileShare { get; set; }

        public override Task<Tuple<Guid, long>> GetResponseAsync()
        {
            // The file is opened synchronously inside the call, so the task is already complete
            // when it is returned.
            return Task.FromResult(RemoteFileHost.OpenFile(this.FileName, this.FileMode, this.FileAccess, this.FileShare));
        }

        protected override void Serialize(Stream stream)
        {
            // The name is a length-prefixed UTF-8 string, followed by mode, access and share as
            // 4-byte integers.
            var writer = new BinaryWriter(stream, Encoding.UTF8);
            writer.Write(this.FileName);
            writer.Write((int)this.FileMode);
            writer.Write((int)this.FileAccess);
            writer.Write((int)this.FileShare);
        }
        protected override void Deserialize(Stream stream)
        {
            var reader = new BinaryReader(stream, Encoding.UTF8);
            this.FileName = reader.ReadString();
            this.FileMode = (FileMode)reader.ReadInt32();
            this.FileAccess = (FileAccess)reader.ReadInt32();
            this.FileShare = (FileShare)reader.ReadInt32();
        }
        public override void SerializeResponse(Stream stream, Tuple<Guid, long> result)
        {
            var writer = new BinaryWriter(stream);
            // The response is 16 id bytes, then the length as an 8-byte integer.
            writer.Write(result.Item1.ToByteArray());
            writer.Write(result.Item2);
        }
        public override Tuple<Guid, long> DeserializeResponse(Stream stream)
        {
            var reader = new BinaryReader(stream);
            return Tuple.Create(new Guid(reader.ReadBytes(16)), reader.ReadInt64());
        }
    }
}
