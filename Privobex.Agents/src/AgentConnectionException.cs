/*
 * Exception for agent connection failures that carries an AgentConnectionError Reason.
 * Constructors given a Reason but no message use a built-in text for that reason. Reason survives
 * binary serialization: GetObjectData writes it as an int under "Reason", and the protected
 * constructor reads it back.
 */
using System;
using System.Runtime.Serialization;

namespace Privobex.Agents
{
    [Serializable]
    public class AgentConnectionException : Exception
    {
        /// <summary>
        /// This constructor and the others without a reason parameter leave Reason at its default
        /// value of 0.
        /// </summary>
        public AgentConnectionException()
        {
        }
        public AgentConnectionException(AgentConnectionError reason)
            : base(GetDefaultMessage(reason))
        {
            this.Reason = reason;
        }
        public AgentConnectionException(string message)
            : base(message)
        {
        }
        public AgentConnectionException(AgentConnectionError reason, string message)
            : base(message)
        {
            this.Reason = reason;
        }
        public AgentConnectionException(string message, Exception inner)
            : base(message, inner)
        {
        }
        public AgentConnectionException(AgentConnectionError reason, Exception inner)
            : base(GetDefaultMessage(reason), inner)
        {
            this.Reason = reason;
        }
        public AgentConnectionException(AgentConnectionError reason, string message, Exception inner)
            : base(message, inner)
        {
            this.Reason = reason;
        }
        protected AgentConnectionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads the int stored under "Reason". GetInt32 throws if the serialized data has no
            // such entry.
            this.Reason = (AgentConnectionError)info.GetInt32("Reason");
        }

        public AgentConnectionError Reason { get; }
        /// <summary>
        /// When the base message is null or empty, the text for Reason is returned instead, so an
        /// explicitly empty message still yields readable text.
        /// </summary>
        public override string Message
        {
            get
            {
                var message = base.Message;
                if (!string.IsNullOrEmpty(message))
                    return message;

                return GetDefaultMessage(this.Reason);
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Reason", (int)this.Reason);
        }
        /// <summary>
        /// With a non-empty base message, the standard Exception format is used. Otherwise the text
        /// is built by hand from the type name, the fallback Message and the stack trace, and
        /// includes no inner exception.
        /// </summary>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(base.Message))
                return base.ToString();

            return typeof(AgentConnectionException).FullName + ": " + this.Message + Environment.NewLine + this.StackTrace;
        }

        /// <summary>
        /// Each listed error maps to a fixed sentence. Any other value, including an undefined
        /// integer cast to the enum, gets the generic unknown-error text.
        /// </summary>
        private static string GetDefaultMessage(AgentConnectionError error)
        {
            switch (error)
            {
                case AgentConnectionError.BadHandshake:
                    return "The handshake was incorrect.";
                case AgentConnectionError.BadCertificate:
                    return "The SSL certificate is invalid.";
                case AgentConnectionError.BadEncryptionKey:
                    return "The encryption key is invalid.";
                case AgentConnectionError.ConnectionRefused:
                    return "The connection was refused.";
                case AgentConnectionError.DestinationUnreachable:
                    return "The server did not respond in a timely fashion.";
                case AgentConnectionError.ConnectionDropped:
                    return "The connection was dropped.";
                case AgentConnectionError.UnknownCommand:
                    return "A command code was received that is not recognized.";
                case AgentConnectionError.SerializationError:
                    return "A command or command response was not serialized or deserialized correctly.";
                default:
                    return "An unknown error occurred.";
            }
        }
    }
}
