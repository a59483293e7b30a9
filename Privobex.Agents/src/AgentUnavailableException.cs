/*
 * Exception naming an agent type that is not available. Its Message is always computed from
 * AgentType, and AgentType travels through binary serialization as an int under "AgentType".
 */
using System;
using System.Runtime.Serialization;

namespace Privobex.Agents
{
    [Serializable]
    public class AgentUnavailableException : Exception
    {
        /// <summary>
        /// No message is passed to the base constructor, because Message is overridden to build it.
        /// </summary>
        public AgentUnavailableException(AgentType agentType)
        {
            this.AgentType = agentType;
        }
        protected AgentUnavailableException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.AgentType = (AgentType)info.GetInt32("AgentType");
        }

        public AgentType AgentType { get; }
        public override string Message => this.AgentType + " agent is not available on this server.";

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("AgentType", (int)this.AgentType);
        }
    }
}
