/*
 * Sends commands to an agent for method invocation, remote file access, job execution, status and
 * root-path queries, and job cancellation. Each request is built as a command object and handed to
 * the base class's ExecuteCommandAsync or PostCommandAsync. RemoteProcess builds on the job path:
 * it copies start info into a ProcessJob, runs it through ExecuteJobAsync, relays output and error
 * events, and turns the job's outcome into an exit code held in a TaskCompletionSource. Start must
 * be called before Wait or WaitAsync.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Threading;
using System.Reflection;
using Privobex.Agents.Commands;

namespace Privobex.Agents
{
    [Undisclosed]
    public sealed class PrivobexAgentClient : PrivobexAgentClientBase, IRemoteMethodExecuter, IRemoteJobExecuter, IRemoteProcessExecuter
    {
        public PrivobexAgentClient(AgentType agentType, AgentEndpoint endpoint)
            : base(agentType, endpoint)
        {
            // The base constructor has already run when this check throws; only Hosted and
            // Standard are accepted.
            if (agentType != AgentType.Hosted && agentType != AgentType.Standard)
                throw new ArgumentException("Invalid agent type.");
        }

        public Task<object> InvokeMethodAsync(MethodBase method, object targetObject, object[] arguments)
        {
            // Only the method is required; targetObject and arguments pass through even when null.
            if (method == null)
                throw new ArgumentNullException(nameof(method));

            var command = new InvokeMethodCommand
            {
                Method = method,
                TargetObject = targetObject,
                Arguments = arguments
            };

            return this.ExecuteCommandAsync<object>(command);
        }
        public async Task<Stream> OpenFileAsync(string fileName, FileMode fileMode, FileAccess fileAccess, FileShare fileShare)
        {
            // An empty name also raises ArgumentNullException, not ArgumentException.
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException(nameof(fileName));

            var command = new FileOpenCommand
            {
                FileName = fileName,
                FileMode = fileMode,
                FileAccess = fileAccess,
                FileShare = fileShare
            };

            var result = await this.ExecuteCommandAsync<Tuple<Guid, long>>(command).ConfigureAwait(false);
            // The command returns a Guid and a long, both passed to RemoteFileStream. For
            // FileMode.Append the long is also the last argument instead of 0; for example, a
            // returned 1200 gives 1200 there. The 65536-byte buffer batches small reads and
            // writes.
            return new BufferedStream(new RemoteFileStream(this, result.Item1, result.Item2, fileAccess, fileMode == FileMode.Append ? result.Item2 : 0), 65536);
        }

        public IRemoteProcess CreateProcess(RemoteProcessStartInfo startInfo)
        {
            if (startInfo == null)
                throw new ArgumentNullException(nameof(startInfo));

            // The returned process is not running until Start is called.
            return new RemoteProcess(startInfo, this);
        }
        public Task<object> ExecuteJobAsync(RemoteJob job)
        {
            if (job == null)
                throw new ArgumentNullException(nameof(job));

            var command = new JobStartCommand
            {
                Job = job,
                ProcessData = s => job.NotifyDataReceived(s)
            };

            // The command is dispatched before JobId is taken from command.Id, so the job carries
            // its id and this client only after this method returns.
            var result = this.ExecuteCommandAsync<object>(command);
            job.JobId = command.Id;
            job.Agent = this;
            return result;
        }
        public async Task<object> ExecuteJobAsync(RemoteJob job, CancellationToken cancellationToken)
        {
            var result = this.ExecuteJobAsync(job);
            // While the job runs, cancelling the token calls job.Cancel; if the token is already
            // cancelled, Register calls it at once. The registration is released once the result
            // arrives or faults.
            using (cancellationToken.Register(job.Cancel))
                return await result.ConfigureAwait(false);
        }

        public Task<HostedAgentStatus> GetAgentStatusAsync()
        {
            var command = new GetStatusCommand();
            return this.ExecuteCommandAsync<HostedAgentStatus>(command);
        }
        public Task<string> GetAgentRootPathAsync()
        {
            var request = new GetAgentRootPathCommand { AgentType = this.AgentType };
            // The command carries this client's agent type, while AgentType.Unknown is passed
            // separately to ExecuteCommandAsync.
            return this.ExecuteCommandAsync<string>(request, AgentType.Unknown);
        }
        internal void CancelJob(Guid jobId)
        {
            var command = new JobCancelCommand
            {
                JobId = jobId
            };
            // Returns without waiting for the posted command to finish.
            this.PostCommandAsync(command);
        }

        private sealed class RemoteProcess : IRemoteProcess
        {
            private PrivobexAgentClient agent;
            /// <summary>
            /// Holds the exit code, or the job's exception or cancellation, once
            /// HandleTaskContinuation runs.
            /// </summary>
            private TaskCompletionSource<int> completionSource = new TaskCompletionSource<int>();
            private bool started = false;
            private ProcessJob job = new ProcessJob();

            public RemoteProcess(RemoteProcessStartInfo startInfo, PrivobexAgentClient agent)
            {
                this.agent = agent;
                this.job.FileName = startInfo.FileName;
                this.job.Arguments = startInfo.Arguments;
                this.job.WorkingDirectory = startInfo.WorkingDirectory;
                this.job.OutputFileName = startInfo.OutputFileName;

                foreach (var envVar in startInfo.EnvironmentVariables)
                    this.job.EnvironmentVariables[envVar.Key] = envVar.Value;
            }

            public event EventHandler<ProcessDataReceivedEventArgs> OutputDataReceived;
            public event EventHandler<ProcessDataReceivedEventArgs> ErrorDataReceived;
            public event EventHandler Exited;

            /// <summary>
            /// Null until the job has finished.
            /// </summary>
            public int? ExitCode => this.completionSource.Task.IsCompleted ? this.completionSource.Task.Result : (int?)null;

            public async Task WaitAsync(CancellationToken cancellationToken)
            {
                if (!this.started)
                    throw new InvalidOperationException("The process has not been started.");

                var cancellationTask = cancellationToken.WaitHandle.AsTask();
                try
                {
                    // WhenAny returns as soon as either the job ends or the token is signalled. A
                    // job fault is not rethrown here; it stays in completionSource.
                    await Task.WhenAny(cancellationTask, this.completionSource.Task).ConfigureAwait(false);
                }
                catch
                {
                    // cover cancellation
                }

                // Turns a signalled token into OperationCanceledException; otherwise the method
                // returns normally.
                cancellationToken.ThrowIfCancellationRequested();
            }

            public void Wait(CancellationToken cancellationToken)
            {
                if (!this.started)
                    throw new InvalidOperationException("The process has not been started.");

                var cancellationTask = cancellationToken.WaitHandle.AsTask();
                try
                {
                    // Blocks the calling thread in the same way WaitAsync waits.
                    Task.WhenAny(cancellationTask, this.completionSource.Task).Wait();
                }
                catch
                {
                    // cover cancellation
                }

                cancellationToken.ThrowIfCancellationRequested();
            }

            public void Start()
            {
                if (this.started)
                    throw new InvalidOperationException();

                // Handlers are attached before the job starts, so no early output is missed.
                this.job.OutputDataReceived += (s, e) => this.OnOutputDataReceived(e);
                this.job.ErrorDataReceived += (s, e) => this.OnErrorDataReceived(e);

                this.started = true;
                // A second Start throws InvalidOperationException, because started is set here.
                this.agent.ExecuteJobAsync(this.job).ContinueWith(t => this.HandleTaskContinuation(t));
            }

            public void Terminate()
            {
                // Before Start this does nothing.
                if (this.started)
                    this.job.Cancel();
            }

            public void Dispose()
            {
            }

            private void HandleTaskContinuation(Task<object> task)
            {
                if (task.Exception != null)
                {
                    // Only the first inner exception of the AggregateException is kept.
                    var exception = task.Exception.InnerException;
                    this.completionSource.TrySetException(exception);
                }
                else if (task.IsCanceled)
                {
                    this.completionSource.TrySetCanceled();
                }
                else
                {
                    // The job result is cast to int as the exit code; for example, a boxed 0 gives
                    // ExitCode 0. Exited is raised only on this success path.
                    this.completionSource.TrySetResult((int)task.Result);
                    this.OnExited(EventArgs.Empty);
                }
            }
            private void OnOutputDataReceived(ProcessDataReceivedEventArgs e)
            {
                this.OutputDataReceived?.Invoke(this, e);
            }
            private void OnErrorDataReceived(ProcessDataReceivedEventArgs e)
            {
                this.ErrorDataReceived?.Invoke(this, e);
            }
            private void OnExited(EventArgs e)
            {
                this.Exited?.Invoke(this, e);
            }
        }
    }
}
