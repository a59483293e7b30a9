/*
 * Holds the agent type, numeric message type code and data stream of a message. When no agent type
 * is given, the two-argument constructor uses Meta.
 */
using System.IO;

namespace Privobex.Agents
{
    internal sealed class OutgoingMessage
    {
        public OutgoingMessage(AgentType agentType, int messageTypeCode, Stream messageData)
        {
            this.AgentType = agentType;
            this.MessageTypeCode = messageTypeCode;
            this.MessageData = messageData;
        }
        public OutgoingMessage(int messageTypeCode, Stream messageData)
            : this(AgentType.Meta, messageTypeCode, messageData)
        {
        }

        public AgentType AgentType { get; }
        public int MessageTypeCode { get; }
        public Stream MessageData { get; }
    }
}
