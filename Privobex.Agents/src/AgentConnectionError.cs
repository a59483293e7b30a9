namespace Privobex.Agents
{
    /// <summary>
    /// Reasons for an <see cref="AgentConnectionException"/>; an agent refusing a handshake sends one of them back.
    /// </summary>
    public enum AgentConnectionError
    {
        Unknown = 0,
        BadHandshake = 1,
        BadCertificate = 2,
        BadEncryptionKey = 3,
        ConnectionRefused = 4,
        DestinationUnreachable = 5,
        ConnectionDropped = 6,
        UnknownCommand = 7,
        SerializationError = 8,
        RemoteException = 9,
        UnrecognizedMessage = 10
    }
}
