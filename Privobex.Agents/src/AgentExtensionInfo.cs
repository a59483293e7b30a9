/*
 * Immutable record of an extension's name, size and modification time, set once in the constructor
 * and read through get-only properties.
 */
using System;

namespace Privobex.Agents
{
    [Undisclosed]
    public sealed class AgentExtensionInfo
    {
        public AgentExtensionInfo(string name, long size, DateTime modifiedTime)
        {
            this.Name = name;
            this.Size = size;
            this.ModifiedTime = modifiedTime;
        }

        public string Name { get; }
        public long Size { get; }
        public DateTime ModifiedTime { get; }
    }
}
