using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace Privobex.Agents
{
    /// <summary>
    /// The client's side of an <see cref="AgentConnection"/>. The handshake sends the protocol GUID, the
    /// protocol version and the encryption mode (0 none, 1 AES); with AES it adds the protocol GUID encrypted
    /// under the endpoint's key as proof of the key. The agent answers with a status byte (0, or the
    /// <see cref="AgentConnectionError"/> that refused it) and, if accepted, its version as four 32-bit numbers.
    /// Messages then travel as <see cref="AgentFraming"/> frames.
    /// </summary>
    internal sealed class ServerConnection : AgentConnection
    {
        private Aes aes;

        public ServerConnection(Stream stream)
            : base(stream)
        {
        }

        public Version ServerVersion { get; private set; }

        public async Task SendHandshakeAsync(AgentEndpoint endpoint)
        {
            var handshake = new MemoryStream();
            handshake.Write(ProtocolGuid.ToByteArray(), 0, 16);
            handshake.Write(BitConverter.GetBytes(ProtocolVersion), 0, 4);
            if (endpoint.EncryptionKey != null)
            {
                this.aes = GetAesProvider();
                this.aes.Key = endpoint.EncryptionKey;
                handshake.WriteByte((byte)AgentEncryptionMode.Aes);
                var proof = AgentFraming.Encrypt(this.aes, ProtocolGuid.ToByteArray());
                handshake.Write(proof, 0, proof.Length);
            }
            else
            {
                handshake.WriteByte((byte)AgentEncryptionMode.None);
            }

            await this.Stream.WriteAsync(handshake.GetBuffer(), 0, (int)handshake.Length).ConfigureAwait(false);
            await this.Stream.FlushAsync().ConfigureAwait(false);

            var status = new byte[1];
            if (!await AgentFraming.ReadExactlyAsync(this.Stream, status, 1).ConfigureAwait(false))
                throw new AgentConnectionException(AgentConnectionError.BadHandshake);
            if (status[0] != 0)
                throw new AgentConnectionException((AgentConnectionError)status[0]);

            var version = new byte[16];
            if (!await AgentFraming.ReadExactlyAsync(this.Stream, version, 16).ConfigureAwait(false))
                throw new AgentConnectionException(AgentConnectionError.BadHandshake);

            this.ServerVersion = new Version(BitConverter.ToInt32(version, 0), BitConverter.ToInt32(version, 4), BitConverter.ToInt32(version, 8), BitConverter.ToInt32(version, 12));
            this.IsConnected = true;
        }

        /// <summary>
        /// Reads the next message; null once the agent has closed the connection.
        /// </summary>
        public async Task<AgentMessage> ReadMessageAsync()
        {
            var message = await AgentFraming.ReadMessageAsync(this.Stream, this.aes).ConfigureAwait(false);
            if (message == null && this.IsConnected)
            {
                this.IsConnected = false;
                this.OnDisconnected(true);
            }
            return message;
        }

        public async Task SendMessageAsync(AgentType agentType, int messageTypeCode, Stream messageData)
        {
            var data = new MemoryStream();
            messageData?.CopyTo(data);
            var frame = AgentFraming.CreateFrame(this.aes, agentType, messageTypeCode, data.GetBuffer(), 0, (int)data.Length);
            await this.Stream.WriteAsync(frame, 0, frame.Length).ConfigureAwait(false);
            await this.Stream.FlushAsync().ConfigureAwait(false);
        }

        protected override void Dispose(bool disposing)
        {
            this.IsConnected = false;
            base.Dispose(disposing);
            if (disposing)
                this.aes?.Dispose();
        }
    }
}
