/*
 * Base for agent commands. SerializeInternal and DeserializeInternal frame the payload with a
 * one-byte flag and an optional 16-byte Guid, then hand the stream to the derived Serialize or
 * Deserialize through an OffsetStream.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace Privobex.Agents
{
    internal abstract class AgentCommand
    {
        public Action<Stream> ProcessData { get; set; }
        internal Guid? Id { get; set; }
        internal Action<byte[]> PostDataInternal { get; set; }

        public abstract Task ExecuteAsync();
        public virtual void Cancel() { }

        internal void SerializeInternal(Stream stream)
        {
            int offset;

            // With an Id the header is flag 1 plus 16 Guid bytes, so offset is 17. Without one it
            // is flag 0 alone, so offset is 1.
            if (this.Id != null)
            {
                stream.WriteByte(1);
                stream.Write(this.Id.Value.ToByteArray(), 0, 16);
                offset = 17;
            }
            else
            {
                stream.WriteByte(0);
                offset = 1;
            }

            this.Serialize(new OffsetStream(stream, offset));
        }
        internal void DeserializeInternal(Stream stream)
        {
            int offset;

            // Any flag byte other than 1, including -1 at end of stream, is read as "no Id" with a
            // 1-byte header.
            bool hasId = stream.ReadByte() == 1;
            if (hasId)
            {
                var buffer = new byte[16];
                stream.Read(buffer, 0, 16);
                this.Id = new Guid(buffer);
                offset = 17;
            }
            else
            {
                offset = 1;
            }

            this.Deserialize(new OffsetStream(stream, offset));
        }

        protected abstract void Serialize(Stream stream);
        protected abstract void Deserialize(Stream stream);
        protected void PostData(byte[] data)
        {
            // Data is forwarded only when the command has both an Id and a PostDataInternal
            // handler; otherwise it is dropped. Null data is sent as an empty array.
            if (this.Id != null && this.PostDataInternal != null)
                this.PostDataInternal(data ?? new byte[0]);
        }
    }
}
