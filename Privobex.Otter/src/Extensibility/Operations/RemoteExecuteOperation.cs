/*
 * Runs an execute operation's work on an agent. ExecuteAsync first awaits BeforeRemoteExecuteAsync
 * locally, then sends a job carrying this operation, the simulation flag and the working directory
 * through the agent's IRemoteJobExecuter, relaying the job's log messages. The object that
 * RemoteExecuteAsync returns on the agent comes back through the executer and is passed to
 * AfterRemoteExecuteAsync locally. The isRemote flag restricts each ExecuteCommandLineAsync
 * overload to its own side.
 */
using System;
using System.Threading.Tasks;
using Privobex.Agents;
using Privobex.Diagnostics;

namespace Privobex.Otter.Extensibility.Operations
{
    [Serializable]
    public abstract class RemoteExecuteOperation : ExecuteOperation
    {
        [NonSerialized]
        private bool isRemote;

        protected RemoteExecuteOperation()
        {
        }

        /// <summary>
        /// Exposes the base Complete as Task&lt;object&gt; so that RemoteExecuteAsync overrides can
        /// return it directly.
        /// </summary>
        protected static new Task<object> Complete => (Task<object>)ExecuteOperation.Complete;

        protected abstract Task<object> RemoteExecuteAsync(IRemoteOperationExecutionContext context);

        public sealed override async Task ExecuteAsync(IOperationExecutionContext context)
        {
            // The hook runs before the job is built, so state it sets on this instance goes out
            // with the operation.
            await this.BeforeRemoteExecuteAsync(context).ConfigureAwait(false);

            var job = new RemoteExecuteJob
            {
                Operation = this,
                Simulation = context.Simulation,
                WorkingDirectory = context.WorkingDirectory
            };

            var executer = context.Agent.GetService<IRemoteJobExecuter>();
            job.MessageLogged += (s, e) => this.Log(e.Level, e.Message);

            object result = await executer.ExecuteJobAsync(job, context.CancellationToken).ConfigureAwait(false);

            // This receives whatever object came back from RemoteExecuteAsync on the agent.
            await this.AfterRemoteExecuteAsync(result).ConfigureAwait(false);
        }

        protected virtual Task BeforeRemoteExecuteAsync(IOperationExecutionContext context)
        {
            // By default the pre-execution hook does nothing.
            return Complete;
        }
        protected virtual Task AfterRemoteExecuteAsync(object result)
        {
            // By default the post-execution hook ignores the result.
            return Complete;
        }

        protected Task<int> ExecuteCommandLineAsync(IRemoteOperationExecutionContext context, RemoteProcessStartInfo startInfo)
        {
            // This throws NotSupportedException unless the job has marked this instance as running
            // remotely.
            if (!this.isRemote)
                throw new NotSupportedException();

            return this.ExecuteCommandLineLocalAsync(context, startInfo);
        }
        protected Task<int> ExecuteCommandLineAsync(IOperationExecutionContext context, RemoteProcessStartInfo startInfo)
        {
            // The local overload throws NotSupportedException after the instance has been marked
            // remote.
            if (this.isRemote)
                throw new NotSupportedException();

            return base.ExecuteCommandLineAsync(context, startInfo);
        }

        private sealed class RemoteExecuteJob : RemoteOperationJob
        {
            protected override Task<object> ExecuteAsync(IRemoteOperationExecutionContext context)
            {
                var operation = (RemoteExecuteOperation)this.Operation;
                operation.isRemote = true;

                // The subclass's task is returned as it is, without being awaited.
                return operation.RemoteExecuteAsync(context);
            }
        }
    }
}
