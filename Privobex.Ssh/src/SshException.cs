using System;
using System.Runtime.Serialization;

namespace Privobex.Ssh
{
    /// <summary>
    /// Represents an SSH error that has occurred.
    /// </summary>
    [Serializable]
    public class SshException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SshException"/> class.
        /// </summary>
        public SshException()
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="SshException"/> class.
        /// </summary>
        /// <param name="errorCode">The error code of the exception.</param>
        public SshException(int errorCode)
        {
            this.SshErrorCode = errorCode;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="SshException"/> class.
        /// </summary>
        /// <param name="errorCode">The error code of the exception.</param>
        /// <param name="message">The message that describes the error.</param>
        public SshException(int errorCode, string message)
            : base(message)
        {
            this.SshErrorCode = errorCode;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="SshException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public SshException(string message)
            : base(message)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="SshException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="inner">The exception that is the cause of the current exception.</param>
        public SshException(string message, Exception inner) : base(message, inner)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="SshException"/> class.
        /// </summary>
        /// <param name="info">Holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">Contains contextual information about the source or destination.</param>
        protected SshException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.SshErrorCode = info.GetInt32("SshErrorCode");
        }

        /// <summary>
        /// Gets the error code of the exception.
        /// </summary>
        public int SshErrorCode { get; }

        /// <summary>
        /// Sets the <see cref="SerializationInfo"/> with information about the exception, including its error code.
        /// </summary>
        /// <param name="info">A <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">A <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("SshErrorCode", this.SshErrorCode);
        }
    }
}
