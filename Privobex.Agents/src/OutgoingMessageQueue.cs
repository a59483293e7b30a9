using System;
using System.Threading;
using System.Threading.Tasks;

namespace Privobex.Agents
{
    internal sealed class OutgoingMessageQueue : IDisposable
    {
        private Func<OutgoingMessage, Task> sendMessageAsync;
        private volatile bool disposed;
        private SemaphoreSlim sendLock = new SemaphoreSlim(1, 1);

        public OutgoingMessageQueue(Func<OutgoingMessage, Task> sendMessageAsync)
        {
#if STANDALONE
            this.sendMessageAsync = sendMessageAsync ?? throw new ArgumentNullException(nameof(sendMessageAsync));
# else
            this.sendMessageAsync = sendMessageAsync ?? throw new ArgumentNullException("sendMessageAsync");
#endif
        }

        public bool IsEmpty => true;

        public Task PostMessageAsync(OutgoingMessage message)
        {
#if STANDALONE
            if (message == null)
                throw new ArgumentNullException(nameof(message));
            if (this.disposed)
                throw new ObjectDisposedException(nameof(OutgoingMessageQueue));
# else
            if (message == null)
                throw new ArgumentNullException("message");
            if (this.disposed)
                throw new ObjectDisposedException("OutgoingMessageQueue");
#endif

            return this.SendMessageAsync(message);
        }
        public async void PostMessage(OutgoingMessage message)
        {
#if STANDALONE
            if (message == null)
                throw new ArgumentNullException(nameof(message));
            if (this.disposed)
                throw new ObjectDisposedException(nameof(OutgoingMessageQueue));
# else
            if (message == null)
                throw new ArgumentNullException("message");
            if (this.disposed)
                throw new ObjectDisposedException("OutgoingMessageQueue");
#endif

            try
            {
                await this.SendMessageAsync(message).ConfigureAwait(false);
            }
            catch
            {
            }
        }
        public void Flush()
        {
        }
        public void Dispose()
        {
            if (!this.disposed)
            {
                this.disposed = true;
                this.sendLock.Dispose();
            }
        }

        private async Task SendMessageAsync(OutgoingMessage message)
        {
            await this.sendLock.WaitAsync().ConfigureAwait(false);
            try
            {
                await this.sendMessageAsync(message).ConfigureAwait(false);
            }
            finally
            {
                message.MessageData?.Dispose();
                this.sendLock.Release();
            }
        }
    }
}
