/*
 * Sets up the plan executer base for running on the local machine only. The target list is just
 * LOCALHOST, servers resolve through RompServerManager, and the root context reports server 1 to
 * match. Global templates and variables come from the raft factory and the session variable store,
 * and dry runs read configuration from the supplied simulated source.
 */
using Privobex.ExecutionEngine;
using Privobex.ExecutionEngine.Executer;
using Privobex.Otter.Extensibility.Operations;
using Privobex.Otter.PlanExecuter;

namespace Privobex.Otter.Tools.Romp.RompExecutionEngine
{
    internal sealed class RompPlanExecuter : OtterPlanExecuterBase
    {
        public RompPlanExecuter(ScopedStatementBlock plan, PlanExecutionMode mode, bool simulation, RompSimulatedConfigurationSource configSource)
            : base(plan, mode, simulation, new[] { "LOCALHOST" })
        {
            this.SimulatedConfiguration = configSource;
        }

        public override IOtterContext DefaultRootContext { get; } = new RompExecutionContext();
        public override bool LogToDatabase => true;
        public override ExecutionServerManager ServerManager { get; } = new RompServerManager();
        public override SimulatedConfigurationSource SimulatedConfiguration { get; }

        public override NamedTemplate TryGetGlobalTemplate(string templateName) => RompRaftFactory.GetTemplate(templateName);
        public override IRuntimeVariable TryGetGlobalVariable(RuntimeVariableName variableName, IExecuterContext context) => RompSessionVariable.GetSessionVariable(variableName);
        protected override ActiveNamedScope CreateLogScope(ScopeIdentifier current, ActiveNamedScope parent) => new RompScopedLogger(this, current, parent);
    }
}
