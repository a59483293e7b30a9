/*
 * Resolves servers for the executer, with localhost as the only known server. That name, in any
 * letter case, maps to ID 1 and to a local agent, and every other name or ID maps to null. No
 * roles or environments exist, so role lookups return null or false and environment lists are
 * empty.
 */
using System;
using Privobex.Otter.Extensibility.Agents;
using Privobex.Otter.Extensions.Agents.Local;
using Privobex.Otter.PlanExecuter;

namespace Privobex.Otter.Tools.Romp.RompExecutionEngine
{
    internal sealed class RompServerManager : ExecutionServerManager
    {
        public override int? GetServerRoleId(string serverRoleName) => null;
        public override bool ServerInRole(int serverId, string serverRoleName) => false;
        public override int[] GetServerEnvironmentIds(int serverId) => new int[0];
        protected override OtterAgent GetAgentByName(string serverName, bool simulated)
        {
            if (string.Equals(serverName, "localhost", StringComparison.OrdinalIgnoreCase))
                return new LocalAgent(simulated);
            else
                return null;
        }
        protected override int? GetServerIdFromName(string serverName)
        {
            if (string.Equals(serverName, "localhost", StringComparison.OrdinalIgnoreCase))
                return 1;
            else
                return null;
        }
        protected override string GetServerNameFromId(int serverId) => serverId == 1 ? "localhost" : null;
    }
}
