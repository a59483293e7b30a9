using System;
using System.Runtime.Serialization;

namespace Privobex.Ssh
{
    /// <summary>
    /// Represents an error that an SFTP server has reported.
    /// </summary>
    [Serializable]
    public class SftpException : SshException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SftpException"/> class.
        /// </summary>
        /// <param name="sftpErrorCode">The SFTP status code that the server sent.</param>
        public SftpException(int sftpErrorCode)
            : base((int)NativeMethods.ErrorCode.SftpProtocol)
        {
            this.SftpErrorCode = sftpErrorCode;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="SftpException"/> class.
        /// </summary>
        /// <param name="sftpErrorCode">The SFTP status code that the server sent.</param>
        /// <param name="message">The message that describes the error.</param>
        public SftpException(int sftpErrorCode, string message)
            : base((int)NativeMethods.ErrorCode.SftpProtocol, message)
        {
            this.SftpErrorCode = sftpErrorCode;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="SftpException"/> class.
        /// </summary>
        /// <param name="info">Holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">Contains contextual information about the source or destination.</param>
        protected SftpException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.SftpErrorCode = info.GetInt32("SftpErrorCode");
        }

        /// <summary>
        /// Gets the SFTP status code (for example 2 when no such file exists).
        /// </summary>
        public int SftpErrorCode { get; }

        /// <summary>
        /// Sets the <see cref="SerializationInfo"/> with information about the exception, including its SFTP error code.
        /// </summary>
        /// <param name="info">A <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">A <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("SftpErrorCode", this.SftpErrorCode);
        }
    }
}
