/*
 * Performs the handshake and then exchanges frames on the agent side of a connection.
 * ReceiveHandshakeAsync must run first. It reads a 21-byte header, plus a 48-byte proof when AES
 * is used. It answers either with one error byte or with a 17-byte acceptance that carries the
 * assembly version. Any Aes instance it creates is then used by ReadMessageAsync and SendMessage
 * for every frame; without encryption it stays null, and frames travel unencrypted.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace Privobex.Agents
{
    /// <summary>
    /// The agent's side of an <see cref="AgentConnection"/>: it checks the handshake that
    /// <see cref="ServerConnection"/> sends against the agent's encryption settings, then reads and writes
    /// <see cref="AgentFraming"/> frames. Writes are serialized, so responses and job data keep their order.
    /// </summary>
    internal sealed class ClientConnection : AgentConnection
    {
        /// <summary>
        /// Guards the write of a whole frame, so frames from concurrent commands never interleave
        /// on the stream.
        /// </summary>
        private readonly object sendLock = new object();
        /// <summary>
        /// Null unless the client asked for AES; AgentFraming treats null as no encryption.
        /// </summary>
        private Aes aes;

        public ClientConnection(Stream stream)
            : base(stream)
        {
        }

        /// <summary>
        /// Checks the client's handshake and answers it; false if it was refused.
        /// </summary>
        public async Task<bool> ReceiveHandshakeAsync(AgentEncryptionMode encryption, byte[] encryptionKey)
        {
            // The header is a 16-byte protocol guid, a 4-byte version and a 1-byte encryption
            // mode.
            var header = new byte[21];
            if (!await AgentFraming.ReadExactlyAsync(this.Stream, header, header.Length).ConfigureAwait(false))
                return false;

            var error = AgentConnectionError.Unknown;
            // A mode above 1 is a bad handshake, checked before the mode is compared with the
            // agent's setting. A client asking for AES from an agent with no key gets
            // BadEncryptionKey.
            if (new Guid(header.Take(16).ToArray()) != ProtocolGuid || BitConverter.ToInt32(header, 16) != ProtocolVersion || header[20] > 1)
                error = AgentConnectionError.BadHandshake;
            else if ((AgentEncryptionMode)header[20] != encryption || (encryption == AgentEncryptionMode.Aes && encryptionKey == null))
                error = AgentConnectionError.BadEncryptionKey;
            else if (encryption == AgentEncryptionMode.Aes)
            {
                // The proof is the protocol guid encrypted in frame style: a 16-byte IV plus 32
                // bytes of ciphertext, because 16 bytes with PKCS7 padding fill two blocks.
                var proof = new byte[48];
                if (!await AgentFraming.ReadExactlyAsync(this.Stream, proof, proof.Length).ConfigureAwait(false))
                    return false;

                this.aes = GetAesProvider();
                this.aes.Key = encryptionKey;
                try
                {
                    // A wrong key either fails the padding check with a CryptographicException or
                    // decrypts to other bytes; both count as BadEncryptionKey.
                    if (!AgentFraming.Decrypt(this.aes, proof, 0, proof.Length).SequenceEqual(ProtocolGuid.ToByteArray()))
                        error = AgentConnectionError.BadEncryptionKey;
                }
                catch (CryptographicException)
                {
                    error = AgentConnectionError.BadEncryptionKey;
                }
            }

            if (error != AgentConnectionError.Unknown)
            {
                // The refusal is a single byte holding the error code; the caller then closes the
                // connection.
                this.Stream.WriteByte((byte)error);
                return false;
            }

            var version = typeof(ClientConnection).Assembly.GetName().Version;
            // Byte 0 of the acceptance stays 0. It is followed by major, minor, build and revision
            // as 4-byte integers, with an unset build or revision (-1) sent as 0.
            var response = new byte[17];
            var parts = new[] { version.Major, version.Minor, Math.Max(version.Build, 0), Math.Max(version.Revision, 0) };
            for (int i = 0; i < 4; i++)
                Buffer.BlockCopy(BitConverter.GetBytes(parts[i]), 0, response, 1 + i * 4, 4);

            await this.Stream.WriteAsync(response, 0, response.Length).ConfigureAwait(false);
            this.IsConnected = true;
            return true;
        }

        public Task<AgentMessage> ReadMessageAsync() => AgentFraming.ReadMessageAsync(this.Stream, this.aes);

        public void SendMessage(AgentType agentType, int messageTypeCode, byte[] data)
        {
            // The frame is built and encrypted outside the lock, so only the write itself is
            // serialized.
            var frame = AgentFraming.CreateFrame(this.aes, agentType, messageTypeCode, data, 0, data.Length);
            lock (this.sendLock)
            {
                this.Stream.Write(frame, 0, frame.Length);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // IsConnected is cleared before the base class releases the stream.
            this.IsConnected = false;
            base.Dispose(disposing);
            if (disposing)
                this.aes?.Dispose();
        }
    }
}
