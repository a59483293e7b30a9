/*
 * Runs agent services on the Otter machine itself. GetAgentServiceInternal maps a requested
 * service type to an implementation. Jobs get a new LocalJobExecuter, processes get the agent
 * itself (it creates LocalProcess instances), and file operations get a new LocalFileOperations.
 * Any other service type gives null.
 */
using System.IO;
using Privobex.Agents;
using Privobex.Documentation;
using Privobex.Otter.Extensibility.Agents;

namespace Privobex.Otter.Extensions.Agents.Local
{
    /// <summary>
    /// The agent for the machine that runs Otter itself: jobs, processes and file operations run in this process.
    /// </summary>
    public sealed class LocalAgent : OtterAgent, IRemoteProcessExecuter
    {
        public LocalAgent()
        {
        }
        public LocalAgent(bool simulated)
            : base(simulated)
        {
        }

        public override RichDescription GetDescription() => new RichDescription("Local");

        public IRemoteProcess CreateProcess(RemoteProcessStartInfo startInfo) => new LocalProcess(startInfo);

        protected override TService GetAgentServiceInternal<TService>()
        {
            if (typeof(TService) == typeof(IRemoteJobExecuter))
                return (TService)(object)new LocalJobExecuter();
            if (typeof(TService) == typeof(IRemoteProcessExecuter))
                return (TService)(object)this;
            if (typeof(TService) == typeof(IFileOperationsExecuter))
                return (TService)(object)new LocalFileOperations();

            return null;
        }

        private sealed class LocalFileOperations : LocalFileOperationsExecuter
        {
            /// <summary>
            /// When no default working directory is configured, the system temp path is used as the
            /// base working directory.
            /// </summary>
            public override string GetBaseWorkingDirectory() => OtterConfig.Execution.DefaultWorkingDirectory ?? Path.GetTempPath();
        }
    }
}
