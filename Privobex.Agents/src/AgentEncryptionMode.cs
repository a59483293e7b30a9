namespace Privobex.Agents
{
    /// <summary>
    /// How an agent's connections are protected: not at all, or with AES under a shared 16-byte key.
    /// </summary>
    public enum AgentEncryptionMode
    {
        None = 0,
        Aes = 1
    }
}
