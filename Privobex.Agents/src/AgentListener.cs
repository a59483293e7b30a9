/*
 * Runs the agent's network loop. Start begins an accept loop that hands each TCP client to its own
 * handler. The handler performs the handshake, then reads frames until the stream ends and starts
 * each message without waiting for it. Each command is built by the shared dispatcher, given a
 * callback that posts data tagged with its id, and run after a yield so the read loop keeps going.
 * Dispose sets a flag and stops the listener, which ends the accept loop; open connections end
 * only when their streams do.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Privobex.Agents.Commands;

namespace Privobex.Agents
{
    /// <summary>
    /// The agent: accepts connections on <see cref="AgentConfig.Port"/>, checks each handshake against
    /// <see cref="AgentConfig.Encryption"/> and <see cref="AgentConfig.EncryptionKey"/>, and runs every message
    /// as a command through one <see cref="AgentCommandDispatcher"/>. Commands run concurrently; a response goes
    /// back as message code 0, and data that a running command posts goes back as message code 1 (command id,
    /// then the data).
    /// </summary>
    [Undisclosed]
    public sealed class AgentListener : IDisposable
    {
        private readonly TcpListener listener;
        /// <summary>
        /// Shared by all connections, so a JobCancelCommand on one connection can cancel a command
        /// that was started on another.
        /// </summary>
        private readonly AgentCommandDispatcher dispatcher = new AgentCommandDispatcher(typeof(AgentListener).Assembly);
        /// <summary>
        /// volatile because the accept loop reads it on thread-pool threads while Dispose sets it
        /// from another thread.
        /// </summary>
        private volatile bool disposed;

        public AgentListener(IPAddress address)
        {
            this.listener = new TcpListener(address, AgentConfig.Port);
        }

        public EndPoint EndPoint => this.listener.LocalEndpoint;

        public void Start()
        {
            this.listener.Start();
            // Not awaited; the loop runs in the background and stops only through Dispose.
            this.AcceptConnectionsAsync();
        }
        public void Dispose()
        {
            this.disposed = true;
            this.listener.Stop();
        }

        private async void AcceptConnectionsAsync()
        {
            while (!this.disposed)
            {
                TcpClient client;
                try
                {
                    client = await this.listener.AcceptTcpClientAsync().ConfigureAwait(false);
                }
                catch
                {
                    // AcceptTcpClientAsync throws once the listener is stopped. The flag tells
                    // that shutdown apart from a failed accept, which is simply retried.
                    if (this.disposed)
                        return;
                    continue;
                }

                // Not awaited, so one client's handshake never delays accepting the next client.
                this.HandleConnectionAsync(client);
            }
        }
        private async void HandleConnectionAsync(TcpClient client)
        {
            using (client)
            using (var connection = new ClientConnection(client.GetStream()))
            {
                // Any handshake, read or protocol error ends only this connection; the using
                // blocks then close it.
                try
                {
                    // A refused or dropped handshake closes the connection without reading any
                    // message.
                    if (!await connection.ReceiveHandshakeAsync(AgentConfig.Encryption, AgentConfig.EncryptionKey).ConfigureAwait(false))
                        return;

                    AgentMessage message;
                    // Each message is started without waiting, so a long command does not hold up
                    // later messages on the same connection; null means the client closed the
                    // stream cleanly.
                    while ((message = await connection.ReadMessageAsync().ConfigureAwait(false)) != null)
                        this.ExecuteMessageAsync(connection, message);
                }
                catch
                {
                }
            }
        }
        private async void ExecuteMessageAsync(ClientConnection connection, AgentMessage message)
        {
            try
            {
                AgentCommand command;
                try
                {
                    // Errors raised before the command exists or is deserialized are answered
                    // here, because the dispatcher never sees such a command.
                    command = this.dispatcher.GetCommand(message.MessageTypeCode);
                    command.DeserializeInternal(message.MessageData);
                }
                catch (Exception ex)
                {
                    SendError(connection, message, ex);
                    return;
                }

                if (command.Id != null)
                {
                    var id = command.Id.Value.ToByteArray();
                    // Posted data goes out as message code 1 with the 16-byte id in front, so the
                    // client can match it to its command.
                    command.PostDataInternal = data =>
                    {
                        var buffer = new byte[data.Length + 16];
                        Buffer.BlockCopy(id, 0, buffer, 0, 16);
                        Buffer.BlockCopy(data, 0, buffer, 16, data.Length);
                        connection.SendMessage(message.AgentType, 1, buffer);
                    };
                }
                // A cancel command needs the shared dispatcher to find the command it targets.
                if (command is JobCancelCommand cancelCommand)
                    cancelCommand.Dispatcher = this.dispatcher;

                // Yields so the rest runs apart from the read loop, which can then read the next
                // message at once.
                await Task.Yield();
                var response = await this.dispatcher.ExecuteCommandAsync(command).ConfigureAwait(false);
                // Null when the command had no Id, and then nothing is sent.
                if (response != null)
                    connection.SendMessage(message.AgentType, 0, ((MemoryStream)response).ToArray());
            }
            catch
            {
                // the connection is gone; nothing can be sent back
            }
        }
        private static void SendError(ClientConnection connection, AgentMessage message, Exception error)
        {
            // Re-reads the payload from its start. The error is sent only if the first byte is 1,
            // and the next 16 bytes then address the reply; any other first byte drops the error.
            var data = message.MessageData;
            data.Position = 0;
            if (data.ReadByte() != 1)
                return;

            var id = new byte[16];
            data.Read(id, 0, 16);
            var response = new MemoryStream();
            var writer = new BinaryWriter(response);
            // Uses the same layout as a dispatcher response: the id, status 1, then the exception.
            writer.Write(id);
            writer.Write((byte)1);
            AgentCommandDispatcher.SerializeException(error, writer);
            connection.SendMessage(message.AgentType, 0, response.ToArray());
        }
    }
}
