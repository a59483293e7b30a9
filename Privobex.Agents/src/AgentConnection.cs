using System;
using System.IO;
using System.Security.Cryptography;

namespace Privobex.Agents
{
    internal abstract class AgentConnection : IDisposable
    {
        internal static readonly Guid ProtocolGuid = new Guid("6CEBD24E-4AF7-4A13-B9AF-81D3DFC644BE");
        internal static readonly int ProtocolVersion = 1000;

        private bool disposed;

        protected AgentConnection(Stream stream)
        {
#if STANDALONE
            this.Stream = stream ?? throw new ArgumentNullException(nameof(stream));
# else
            this.Stream = stream ?? throw new ArgumentNullException("stream");
#endif
        }

        public event EventHandler<AgentDisconnectedEventArgs> Disconnected;

        public bool IsConnected { get; protected set; }
        public Stream Stream { get; protected set; }

        public void Dispose()
        {
            this.Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && !this.disposed)
            {
                this.Stream.Dispose();
                this.disposed = true;
            }
        }
        protected virtual void OnDisconnected(bool graceful)
        {
            this.Disconnected?.Invoke(this, new AgentDisconnectedEventArgs(graceful));
        }

        protected static Aes GetAesProvider()
        {
            try { return new AesManaged(); }
            catch { return new AesCryptoServiceProvider(); }
        }
    }
}
