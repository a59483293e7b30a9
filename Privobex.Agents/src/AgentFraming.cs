using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace Privobex.Agents
{
    /// <summary>
    /// The wire format that both ends of an <see cref="AgentConnection"/> share once the handshake is done.
    /// A frame is a 4-byte little-endian length and that many bytes. Its content is the message: the agent type
    /// (1 byte), the message type code (4 bytes) and the message data. With AES, the content is instead a fresh
    /// 16-byte IV followed by the message encrypted (CBC, PKCS7) under the shared key.
    /// </summary>
    internal static class AgentFraming
    {
        public static byte[] CreateFrame(Aes aes, AgentType agentType, int messageTypeCode, byte[] data, int offset, int count)
        {
            var message = new byte[count + 5];
            message[0] = (byte)agentType;
            Buffer.BlockCopy(BitConverter.GetBytes(messageTypeCode), 0, message, 1, 4);
            Buffer.BlockCopy(data, offset, message, 5, count);

            var content = aes == null ? message : Encrypt(aes, message);
            var frame = new byte[content.Length + 4];
            Buffer.BlockCopy(BitConverter.GetBytes(content.Length), 0, frame, 0, 4);
            Buffer.BlockCopy(content, 0, frame, 4, content.Length);
            return frame;
        }

        /// <summary>
        /// Reads one frame; null if the stream ends cleanly before it.
        /// </summary>
        public static async Task<AgentMessage> ReadMessageAsync(Stream stream, Aes aes)
        {
            var header = new byte[4];
            if (!await ReadExactlyAsync(stream, header, 4).ConfigureAwait(false))
                return null;

            int length = BitConverter.ToInt32(header, 0);
            if (length < 5)
                throw new AgentConnectionException(AgentConnectionError.UnrecognizedMessage);

            var content = new byte[length];
            if (!await ReadExactlyAsync(stream, content, length).ConfigureAwait(false))
                throw new AgentConnectionException(AgentConnectionError.ConnectionDropped);

            var message = aes == null ? content : Decrypt(aes, content, 0, content.Length);
            return new AgentMessage((AgentType)message[0], BitConverter.ToInt32(message, 1), new MemoryStream(message, 5, message.Length - 5, false));
        }

        public static byte[] Encrypt(Aes aes, byte[] data)
        {
            var iv = new byte[16];
            using (var random = RandomNumberGenerator.Create())
                random.GetBytes(iv);

            using (var encryptor = aes.CreateEncryptor(aes.Key, iv))
            {
                var cipher = encryptor.TransformFinalBlock(data, 0, data.Length);
                var result = new byte[cipher.Length + 16];
                Buffer.BlockCopy(iv, 0, result, 0, 16);
                Buffer.BlockCopy(cipher, 0, result, 16, cipher.Length);
                return result;
            }
        }
        public static byte[] Decrypt(Aes aes, byte[] data, int offset, int count)
        {
            var iv = new byte[16];
            Buffer.BlockCopy(data, offset, iv, 0, 16);
            using (var decryptor = aes.CreateDecryptor(aes.Key, iv))
                return decryptor.TransformFinalBlock(data, offset + 16, count - 16);
        }

        /// <summary>
        /// Fills the buffer; false if the stream ends before the first byte, an exception if it ends after it.
        /// </summary>
        public static async Task<bool> ReadExactlyAsync(Stream stream, byte[] buffer, int count)
        {
            int total = 0;
            while (total < count)
            {
                int read = await stream.ReadAsync(buffer, total, count - total).ConfigureAwait(false);
                if (read == 0)
                {
                    if (total == 0)
                        return false;
                    throw new AgentConnectionException(AgentConnectionError.ConnectionDropped);
                }
                total += read;
            }
            return true;
        }
    }
}
