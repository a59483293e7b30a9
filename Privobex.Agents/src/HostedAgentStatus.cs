/*
 * Immutable snapshot of assembly names and extension details; only this assembly can construct it,
 * and GetAgentStatusAsync returns one.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Privobex.Agents
{
    [Undisclosed]
    public sealed class HostedAgentStatus
    {
        internal HostedAgentStatus(IReadOnlyList<AssemblyName> assemblies, IReadOnlyList<AgentExtensionInfo> extensions = null)
        {
            this.Assemblies = assemblies;
            // A null extensions list becomes an empty array, so Extensions is never null;
            // assemblies is stored as given.
            this.Extensions = extensions ?? new AgentExtensionInfo[0];
        }

        public IReadOnlyList<AssemblyName> Assemblies { get; }
        public IReadOnlyList<AgentExtensionInfo> Extensions { get; }
    }
}
