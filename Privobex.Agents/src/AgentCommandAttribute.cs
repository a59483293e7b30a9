/*
 * Marks a concrete command class with the message type code the dispatcher maps to it; a class
 * takes at most one.
 */
using System;

namespace Privobex.Agents
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    internal sealed class AgentCommandAttribute : Attribute
    {
        public AgentCommandAttribute(int messageTypeCode)
        {
            this.MessageTypeCode = messageTypeCode;
        }

        public int MessageTypeCode { get; }
    }
}
