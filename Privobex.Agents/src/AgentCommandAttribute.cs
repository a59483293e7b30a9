using System;
using System.Collections.Concurrent;
using System.Reflection.Emit;
using System.Runtime.Serialization.Formatters.Binary;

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
