/*
 * Immutable holder pairing an agent type and a numeric message type code with a data stream. The
 * two-argument constructor assigns AgentType.Meta.
 */
using System.IO;

namespace Privobex.Agents
{
    internal sealed class AgentMessage
    {
        public AgentMessage(AgentType agentType, int messageTypeCode, Stream messageData)
        {
            this.AgentType = agentType;
            this.MessageTypeCode = messageTypeCode;
            // The stream reference is stored as given, and null is not rejected.
            this.MessageData = messageData;
        }
        public AgentMessage(int messageTypeCode, Stream messageData)
            : this(AgentType.Meta, messageTypeCode, messageData)
        {
        }

        public AgentType AgentType { get; }
        public int MessageTypeCode { get; }
        public Stream MessageData { get; }
    }
}
