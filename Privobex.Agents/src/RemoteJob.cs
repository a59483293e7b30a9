/*
 * Base class for jobs that run on an agent. Subclasses supply the job's execution and the
 * serialization of the job and its result. The base class adds a two-way channel in which each
 * frame starts with a tag byte. Log and Post frame outgoing bytes through the PostData delegate.
 * NotifyDataReceived reads an incoming frame: a log message raises MessageLogged, and anything
 * else goes to DataReceived.
 */
using System;
using System.IO;
using Privobex.Diagnostics;

namespace Privobex.Agents
{
    /// <summary>
    /// Defines a job to be executed on an Privobex Agent.
    /// </summary>
    public abstract class RemoteJob : IDisposable, ILogger
    {
        public abstract System.Threading.Tasks.Task<object> ExecuteAsync(System.Threading.CancellationToken cancellationToken);
        public abstract void Serialize(Stream stream);
        public abstract void Deserialize(Stream stream);
        public abstract void SerializeResponse(Stream stream, object result);
        public abstract object DeserializeResponse(Stream stream);

        protected RemoteJob()
        {
        }

        /// <summary>
        /// Notifies when log messages are created.
        /// </summary>
        public event EventHandler<LogMessageEventArgs> MessageLogged;

        internal Action<byte[]> PostData { get; set; }
        internal Guid? JobId { get; set; }
        internal PrivobexAgentClient Agent { get; set; }

        /// <summary>
        /// Terminates the job (may only be called after start).
        /// </summary>
        public void Cancel()
        {
            // Before a job id is assigned there is nothing to cancel, so the call does nothing. A
            // missing Agent is also skipped.
            if (this.JobId != null)
                this.Agent?.CancelJob(this.JobId.Value);
        }
        public void Dispose()
        {
        }

        public void Log(MessageLevel logLevel, string message)
        {
            if (this.PostData != null)
            {
                var encoding = new System.Text.UTF8Encoding(false);
                // Frame layout: tag 0, then the level byte, then the text as UTF-8 without a byte
                // order mark. A 5-byte message becomes a 7-byte frame.
                var data = new byte[encoding.GetByteCount(message) + 2];
                data[0] = 0; // message
                data[1] = (byte)logLevel;
                encoding.GetBytes(message, 0, message.Length, data, 2);
                this.PostData(data);
            }
        }

        protected void Post(byte[] data)
        {
            if (this.PostData != null)
            {
                // Application data gets a single tag byte of 1 in front, so 10 bytes of data
                // become an 11-byte frame.
                var newData = new byte[data.Length + 1];
                newData[0] = 1; // application data
                Buffer.BlockCopy(data, 0, newData, 1, data.Length);

                this.PostData(newData);
            }
        }
        protected virtual void DataReceived(byte[] data)
        {
        }

        internal void NotifyDataReceived(Stream data)
        {
            // Any first byte other than 0 is read as application data. Payload sizes come from the
            // stream's total Length, so the stream must hold exactly one frame that starts at
            // position 0.
            if (data.ReadByte() == 0) // message
            {
                var logLevel = (MessageLevel)data.ReadByte();
                var messageData = new byte[data.Length - 2];
                data.Read(messageData, 0, messageData.Length);
                var message = System.Text.Encoding.UTF8.GetString(messageData);

                this.OnMessageLogged(new LogMessageEventArgs(logLevel, message));
            }
            else
            {
                var payload = new byte[data.Length - 1];
                data.Read(payload, 0, payload.Length);

                this.DataReceived(payload);
            }
        }

        private void OnMessageLogged(LogMessageEventArgs e)
        {
            var logMessage = this.MessageLogged;
            if (logMessage != null)
            {
                logMessage(this, e);
            }
        }
    }
}
