namespace Privobex.Agents
{
    /// <summary>
    /// The kind of agent that a client talks to; it is sent with each message.
    /// </summary>
    public enum AgentType
    {
        Unknown = 0,
        Meta = 1,
        Standard = 2,
        Hosted = 3
    }
}
