using System;
using System.Text;

namespace Privobex.Agents
{
    [Serializable]
    public sealed class AgentEndpoint
    {
        public AgentEndpoint(string hostName, int port)
            : this(hostName, port, null)
        {
        }
        public AgentEndpoint(string hostName, int port, byte[] encryptionKey)
        {
#if STANDALONE
            if (string.IsNullOrWhiteSpace(hostName))
                throw new ArgumentNullException(nameof(hostName));
            if (port <= 0 || port > ushort.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(port));
# else
            if (string.IsNullOrWhiteSpace(hostName))
                throw new ArgumentNullException("hostName");
            if (port <= 0 || port > 65535)
                throw new ArgumentOutOfRangeException("port");
#endif
            if (encryptionKey != null && encryptionKey.Length != 16)
                throw new ArgumentException("Encryption key must be 16 bytes if it is specified.");

            this.HostName = hostName;
            this.Port = port;
            this.EncryptionKey = encryptionKey;
        }

        public string HostName { get; }
        public int Port { get; }
        public byte[] EncryptionKey { get; }

        public override string ToString()
        {
            return this.HostName + ":" + this.Port;
        }

        public static byte[] ParseEncryptionKey(string key)
        {
            if (string.IsNullOrWhiteSpace(key))
#if STANDALONE
                throw new ArgumentNullException(nameof(key));
#else
                throw new ArgumentNullException("key");
#endif

            if (key.Length != 32)
                throw new FormatException("Expected 32 hex characters for encryption key.");

            var bytes = new byte[16];
            for (int i = 0; i < key.Length; i += 2)
            {
                var upper = ParseHexCharacter(key[i]);
                var lower = ParseHexCharacter(key[i + 1]);
                bytes[i / 2] = (byte)(upper << 4 | lower);
            }

            return bytes;
        }
        public static string FormatEncryptionKey(byte[] key)
        {
            if (key == null)
#if STANDALONE
                throw new ArgumentNullException(nameof(key));
#else
                throw new ArgumentNullException("key");
#endif

            var sb = new StringBuilder(key.Length * 2);
            foreach (var b in key)
            {
                sb.Append(GetHexCharacter(b >> 4));
                sb.Append(GetHexCharacter(b & 0xf));
            }

            return sb.ToString();
        }

        private static int ParseHexCharacter(char c)
        {
            if (c >= '0' && c <= '9')
                return c - '0';
            if (c >= 'A' && c <= 'F')
                return c - 'A' + 10;
            if (c >= 'a' && c <= 'f')
                return c - 'a' + 10;

            throw new FormatException("Expected 32 hex characters for encryption key.");
        }
        private static char GetHexCharacter(int n)
        {
            if (n < 10)
                return (char)('0' + n);
            else
                return (char)('a' + n - 10);
        }
    }
}
