/*
 * Runs both halves of an ensure operation on an agent. CollectAsync and ConfigureAsync each build
 * their own job carrying this operation, the working directory and the simulation flag, and send
 * it through the agent's IRemoteJobExecuter, with the job's log messages relayed to this
 * operation. On the agent, one job type calls RemoteCollectAsync and returns the persisted
 * configuration, and the other calls RemoteConfigureAsync. Both job types set isRemote first,
 * which decides which ExecuteCommandLineAsync overload may run.
 */
using System;
using System.Threading.Tasks;
using Privobex.Agents;
using Privobex.Diagnostics;
using Privobex.Otter.Extensibility.Configurations;

namespace Privobex.Otter.Extensibility.Operations
{
    [Serializable]
    public abstract class RemoteEnsureOperation : EnsureOperation
    {
        /// <summary>
        /// Because the field is NonSerialized, the flag is false in each copy that arrives at the
        /// agent until a job sets it, and it stays false on the local instance.
        /// </summary>
        [NonSerialized]
        private bool isRemote;

        protected RemoteEnsureOperation()
        {
        }

        protected internal abstract Task<PersistedConfiguration> RemoteCollectAsync(IRemoteOperationExecutionContext context);
        protected internal abstract Task RemoteConfigureAsync(IRemoteOperationExecutionContext context);

        public sealed override async Task<PersistedConfiguration> CollectAsync(IOperationExecutionContext context)
        {
            var job = new RemoteCollectJob
            {
                Operation = this,
                WorkingDirectory = context.WorkingDirectory,
                Simulation = context.Simulation
            };

            var executer = context.Agent.GetService<IRemoteJobExecuter>();
            job.MessageLogged += (s, e) => this.Log(e.Level, e.Message);

            var config = await executer.ExecuteJobAsync(job, context.CancellationToken);
            // The object returned by the job is the result of RemoteCollectAsync, so the cast
            // restores its type; a null result stays null.
            return (PersistedConfiguration)config;
        }
        public sealed override Task ConfigureAsync(IOperationExecutionContext context)
        {
            var job = new RemoteConfigureJob
            {
                Operation = this,
                WorkingDirectory = context.WorkingDirectory,
                Simulation = context.Simulation
            };

            var executer = context.Agent.GetService<IRemoteJobExecuter>();
            job.MessageLogged += (s, e) => this.Log(e.Level, e.Message);

            // The executer's task is returned without being awaited, and whatever the job returns
            // is dropped.
            return executer.ExecuteJobAsync(job, context.CancellationToken);
        }

        protected Task<int> ExecuteCommandLineAsync(IRemoteOperationExecutionContext context, RemoteProcessStartInfo startInfo)
        {
            // This throws NotSupportedException unless it is called from the agent-side code that
            // a job has marked remote.
            if (!this.isRemote)
                throw new NotSupportedException();

            return this.ExecuteCommandLineLocalAsync(context, startInfo);
        }
        protected Task<int> ExecuteCommandLineAsync(IOperationExecutionContext context, RemoteProcessStartInfo startInfo)
        {
            // The local overload throws NotSupportedException once the instance has been marked
            // remote.
            if (this.isRemote)
                throw new NotSupportedException();

            return base.ExecuteCommandLineAsync(context, startInfo);
        }

        private sealed class RemoteCollectJob : RemoteOperationJob
        {
            protected override async Task<object> ExecuteAsync(IRemoteOperationExecutionContext context)
            {
                var operation = (RemoteEnsureOperation)this.Operation;
                operation.isRemote = true;

                return await operation.RemoteCollectAsync(context).ConfigureAwait(false);
            }
        }
        private sealed class RemoteConfigureJob : RemoteOperationJob
        {
            protected override async Task<object> ExecuteAsync(IRemoteOperationExecutionContext context)
            {
                var operation = (RemoteEnsureOperation)this.Operation;
                operation.isRemote = true;

                await operation.RemoteConfigureAsync(context).ConfigureAwait(false);
                // Configuring produces no result, so the job returns null.
                return null;
            }
        }
    }
}
