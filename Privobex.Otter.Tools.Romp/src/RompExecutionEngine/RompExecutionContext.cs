/*
 * Supplies a fixed local-machine context: server ID 1, and no environment, job or role.
 */
using Privobex.Otter.Extensibility.Operations;

namespace Privobex.Otter.Tools.Romp.RompExecutionEngine
{
    internal sealed class RompExecutionContext : IOtterContext
    {
        public int? EnvironmentId => null;
        public int? JobId => null;
        public int? ServerId => 1;
        public int? ServerRoleId => null;
    }
}
