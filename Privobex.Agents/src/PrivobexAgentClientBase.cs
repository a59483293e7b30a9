using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading.Tasks;

namespace Privobex.Agents
{
    [Undisclosed]
    public abstract class PrivobexAgentClientBase : IDisposable
    {
        private ConcurrentDictionary<Guid, PendingRequestMessage> pendingRequests = new ConcurrentDictionary<Guid, PendingRequestMessage>();
        private ServerConnection channel;
        private OutgoingMessageQueue outgoingMessageQueue;
        private Exception droppedConnectionException;
        private Task connecting;
        private bool disposed;

        internal PrivobexAgentClientBase(AgentType agentType, AgentEndpoint endpoint)
        {
            if (endpoint == null)
                throw new ArgumentNullException(nameof(endpoint));

            this.AgentType = agentType;
            this.Endpoint = endpoint;
            this.outgoingMessageQueue = new OutgoingMessageQueue(this.SendOutgoingMessageAsync);
        }

        public bool IsConnected { get; private set; }
        public AgentType AgentType { get; }
        public AgentEndpoint Endpoint { get; }
        public Version MetaServerVersion => this.channel?.ServerVersion;

        public async Task ConnectAsync()
        {
            if (this.IsConnected)
                return;

            if (this.channel == null)
                this.channel = await this.CreateChannelAsync().ConfigureAwait(false);

            if (this.channel.IsConnected)
                return;

            await this.channel.SendHandshakeAsync(this.Endpoint).ConfigureAwait(false);

            this.IsConnected = true;
            this.ProcessIncomingMessagesAsync();
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && !this.disposed)
            {
                try
                {
                    this.outgoingMessageQueue.Dispose();
                }
                catch
                {
                }
                try
                {
                    this.channel?.Dispose();
                }
                catch
                {
                }
                this.disposed = true;
            }
        }

        internal Task ExecuteCommandAsync(AgentCommand command)
        {
            return this.SendMessageAsync(command, this.AgentType);
        }
        internal async Task<TResponse> ExecuteCommandAsync<TResponse>(AgentCommand<TResponse> command)
        {
            return (TResponse)await this.SendMessageAsync(command, this.AgentType).ConfigureAwait(false);
        }
        internal async Task<TResponse> ExecuteCommandAsync<TResponse>(AgentCommand<TResponse> command, AgentType agentType)
        {
            return (TResponse)await this.SendMessageAsync(command, agentType).ConfigureAwait(false);
        }
        internal Task PostCommandAsync(AgentCommand command)
        {
            if (this.droppedConnectionException != null)
                throw this.droppedConnectionException;

            var stream = new MemoryStream();

            try
            {
                command.SerializeInternal(stream);
            }
            catch (Exception ex)
            {
                if (command.Id != null)
                    this.pendingRequests.GetValueOrDefault(command.Id.Value)?.CompletionSource?.TrySetException(ex);

                return Task.FromResult((object)null);
            }

            stream.Position = 0;

            var messageTypeCode = ((AgentCommandAttribute)Attribute.GetCustomAttribute(command.GetType(), typeof(AgentCommandAttribute))).MessageTypeCode;
            var outgoingMessage = new OutgoingMessage(this.AgentType, messageTypeCode, stream);
            return this.outgoingMessageQueue.PostMessageAsync(outgoingMessage);
        }

        private async Task<object> SendMessageAsync(AgentCommand command, AgentType agentType)
        {
            if (this.droppedConnectionException != null)
                throw this.droppedConnectionException;

            var id = Guid.NewGuid();
            command.Id = id;

            var pending = new PendingRequestMessage(id, command);

            var stream = new MemoryStream();
            command.SerializeInternal(stream);
            stream.Position = 0;

            var messageTypeCode = ((AgentCommandAttribute)Attribute.GetCustomAttribute(command.GetType(), typeof(AgentCommandAttribute))).MessageTypeCode;
            var outgoingMessage = new OutgoingMessage(agentType, messageTypeCode, stream);

            if (!this.IsConnected)
                await (this.connecting ?? (this.connecting = this.ConnectAsync())).ConfigureAwait(false);

            this.pendingRequests.TryAdd(id, pending);
            try
            {
                await this.outgoingMessageQueue.PostMessageAsync(outgoingMessage).ConfigureAwait(false);
            }
            catch
            {
                this.pendingRequests.TryRemove(id, out _);
                throw;
            }

            try
            {
                return await pending.CompletionSource.Task;
            }
            finally
            {
                this.pendingRequests.TryRemove(id, out _);
            }
        }

        private Task<ServerConnection> CreateChannelAsync()
        {
            var client = new TcpClient();
            var tcs = new TaskCompletionSource<ServerConnection>(client);

            client.BeginConnect(this.Endpoint.HostName, this.Endpoint.Port, this.HandleEndConnect, tcs);

            return tcs.Task;
        }
        private void HandleEndConnect(IAsyncResult result)
        {
            var tcs = (TaskCompletionSource<ServerConnection>)result.AsyncState;
            var client = (TcpClient)tcs.Task.AsyncState;

            try
            {
                client.EndConnect(result);
                tcs.TrySetResult(new ServerConnection(client.GetStream()));
            }
            catch (Exception exception)
            {
                try
                {
                    client.Dispose();
                }
                catch
                {
                }

                tcs.TrySetException(exception);
            }
        }
        private void ProcessReceivedMessageInternal(int messageTypeCode, Stream messageData)
        {
            if (messageTypeCode == 0)
            {
                var messageIdBytes = new byte[16];
                messageData.Read(messageIdBytes, 0, 16);

                var messageId = new Guid(messageIdBytes);

                if (this.pendingRequests.TryGetValue(messageId, out var pending))
                {
                    try
                    {
                        if (messageData.ReadByte() == 0)
                        {
                            var responseCommand = pending.RequestCommand as IAgentCommandWithResponse;
                            object responseData = null;
                            if (responseCommand != null)
                            {
                                try
                                {
                                    var dataStream = new OffsetStream(messageData, messageData.Position);
                                    responseData = responseCommand.DeserializeResponse(dataStream);
                                    pending.CompletionSource.QueueTrySetResult(responseData);
                                    return;
                                }
                                catch (Exception ex)
                                {
                                    pending.CompletionSource.QueueTrySetException(new AgentConnectionException(AgentConnectionError.RemoteException, ex));
                                    return;
                                }
                            }

                            pending.CompletionSource?.QueueTrySetResult(null);
                            return;
                        }

                        var exception = DeserializeException(messageData);
                        if (exception is OperationCanceledException)
                        {
                            pending.CompletionSource.QueueTrySetCanceled();
                        }
                        else
                        {
                            pending.CompletionSource.QueueTrySetException(exception);
                        }
                    }
                    finally
                    {
                        this.pendingRequests.TryRemove(messageId, out _);
                    }
                }
            }
            else if (messageTypeCode == 1)
            {
                var messageIdBytes = new byte[16];
                messageData.Read(messageIdBytes, 0, 16);

                var messageId = new Guid(messageIdBytes);

                if (this.pendingRequests.TryGetValue(messageId, out var pending))
                {
                    try
                    {
                        pending.RequestCommand.ProcessData?.Invoke(new OffsetStream(messageData, messageData.Position));
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                throw new AgentConnectionException(AgentConnectionError.UnrecognizedMessage);
            }
        }
        private static Exception DeserializeException(Stream stream)
        {
            var messageText = new BinaryReader(stream, System.Text.Encoding.UTF8).ReadString();
            try
            {
                var formatter = new BinaryFormatter { Binder = new ExceptionSerializationBinder() };
                return (Exception)formatter.Deserialize(stream);
            }
            catch
            {
                return new InvalidOperationException(messageText);
            }
        }
        private async void ProcessIncomingMessagesAsync()
        {
            await Task.Yield();

            while (this.IsConnected)
            {
                AgentMessage message;
                try
                {
                    message = await this.channel.ReadMessageAsync().ConfigureAwait(false);
                    if (message == null)
                    {
                        this.HandleDroppedConnection(new AgentConnectionException(AgentConnectionError.ConnectionDropped, "The connection was dropped."));
                        break;
                    }
                }
                catch (ObjectDisposedException)
                {
                    break;
                }
                catch (Exception ex)
                {
                    this.HandleDroppedConnection(new AgentConnectionException(AgentConnectionError.ConnectionDropped, ex.Message, ex));
                    break;
                }

                try
                {
                    this.ProcessReceivedMessageInternal(message.MessageTypeCode, message.MessageData);
                }
                catch (Exception ex)
                {
                    this.HandleDroppedConnection(ex);
                    break;
                }
            }
        }
        private Task SendOutgoingMessageAsync(OutgoingMessage message)
        {
            return this.channel.SendMessageAsync(message.AgentType, message.MessageTypeCode, message.MessageData);
        }
        private void HandleDroppedConnection(Exception exception)
        {
            this.droppedConnectionException = exception;
            this.IsConnected = false;

            try
            {
                this.channel.Dispose();
            }
            catch
            {
            }
            try
            {
                this.outgoingMessageQueue.Dispose();
            }
            catch
            {
            }

            foreach (var request in this.pendingRequests.Values)
            {
                request.CompletionSource?.TrySetException(exception);
            }
            this.pendingRequests.Clear();
        }

        private sealed class PendingRequestMessage
        {
            public PendingRequestMessage(Guid id, AgentCommand command)
            {
                this.Id = id;
                this.RequestCommand = command;
            }
            public Guid Id { get; }
            public AgentCommand RequestCommand { get; }
            public TaskCompletionSource<object> CompletionSource { get; } = new TaskCompletionSource<object>();
        }

        private sealed class ExceptionSerializationBinder : SerializationBinder
        {
            private static readonly HashSet<string> AllowedTypeNames = new HashSet<string>
            {
                "System.Collections.ListDictionaryInternal",
                "System.Collections.ListDictionaryInternal+DictionaryNode",
                "System.Runtime.Serialization.SafeSerializationManager"
            };

            private static readonly Assembly[] AllowedAssemblies =
            {
                typeof(object).Assembly,
                typeof(Uri).Assembly,
                typeof(ExceptionSerializationBinder).Assembly
            };

            public override Type BindToType(string assemblyName, string typeName)
            {
                var requestedAssemblyName = new AssemblyName(assemblyName).Name;
                foreach (var assembly in AllowedAssemblies)
                {
                    if (!string.Equals(assembly.GetName().Name, requestedAssemblyName, StringComparison.OrdinalIgnoreCase))
                        continue;

                    var type = assembly.GetType(typeName, false);
                    if (type != null && IsAllowedType(type))
                        return type;
                }

                throw new SerializationException("Type " + typeName + " is not allowed in a remote exception.");
            }

            private static bool IsAllowedType(Type type)
            {
                if (Array.IndexOf(AllowedAssemblies, type.Assembly) < 0)
                    return false;
                if (typeof(Exception).IsAssignableFrom(type) || type.IsPrimitive || type == typeof(string))
                    return true;
                if (type.IsArray && type.GetElementType().IsPrimitive)
                    return true;
                return type.Assembly == typeof(object).Assembly && AllowedTypeNames.Contains(type.FullName);
            }
        }
    }
}
