/*
 * Runs a collect operation's work on an agent. CollectAsync packs this operation, the working
 * directory and the simulation flag into a job. It runs the job through the agent's
 * IRemoteJobExecuter, relays the job's log messages to this operation and casts the returned
 * object to PersistedConfiguration. On the agent side the job sets isRemote and calls
 * RemoteCollectAsync, which subclasses implement. The isRemote flag makes each
 * ExecuteCommandLineAsync overload usable only from its own side.
 */
using System;
using System.Threading.Tasks;
using Privobex.Agents;
using Privobex.Diagnostics;
using Privobex.Otter.Extensibility.Configurations;

namespace Privobex.Otter.Extensibility.Operations
{
    [Serializable]
    public abstract class RemoteCollectOperation : CollectOperation
    {
        /// <summary>
        /// Because the field is NonSerialized, the copy that RemoteOperationJob sends with
        /// BinaryFormatter arrives with it false. Only the job sets it on that copy, so the local
        /// instance keeps false.
        /// </summary>
        [NonSerialized]
        private bool isRemote;

        protected RemoteCollectOperation()
        {
        }

        protected internal abstract Task<PersistedConfiguration> RemoteCollectAsync(IRemoteOperationExecutionContext context);

        public sealed override async Task<PersistedConfiguration> CollectAsync(IOperationExecutionContext context)
        {
            var job = new RemoteCollectJob
            {
                Operation = this,
                WorkingDirectory = context.WorkingDirectory,
                Simulation = context.Simulation
            };

            var executer = context.Agent.GetService<IRemoteJobExecuter>();
            // Log lines that the job produces are written to this operation's own log at the same
            // level.
            job.MessageLogged += (s, e) => this.Log(e.Level, e.Message);

            var config = await executer.ExecuteJobAsync(job, context.CancellationToken);
            return (PersistedConfiguration)config;
        }

        protected Task<int> ExecuteCommandLineAsync(IRemoteOperationExecutionContext context, RemoteProcessStartInfo startInfo)
        {
            // The overload for the remote context works only inside RemoteCollectAsync, where the
            // job has set isRemote; called anywhere else it throws NotSupportedException.
            if (!this.isRemote)
                throw new NotSupportedException();

            return this.ExecuteCommandLineLocalAsync(context, startInfo);
        }
        protected Task<int> ExecuteCommandLineAsync(IOperationExecutionContext context, RemoteProcessStartInfo startInfo)
        {
            // The local overload has the opposite rule: once the job has marked this instance
            // remote, it throws.
            if (this.isRemote)
                throw new NotSupportedException();

            return base.ExecuteCommandLineAsync(context, startInfo);
        }

        private sealed class RemoteCollectJob : RemoteOperationJob
        {
            protected override async Task<object> ExecuteAsync(IRemoteOperationExecutionContext context)
            {
                var operation = (RemoteCollectOperation)this.Operation;
                operation.isRemote = true;

                return await operation.RemoteCollectAsync(context).ConfigureAwait(false);
            }
        }
    }
}
