using Privobex.Agents;
using Privobex.Diagnostics;
using Privobex.Documentation;
using Privobex.ExecutionEngine;
using Privobex.Otter.Extensibility.Configurations;
using Privobex.Serialization;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Privobex.Otter.Extensibility.Operations
{
    /// <summary>
    /// Provides a base class that implements the default behavior of an operation.
    /// </summary>
    [Serializable]
    [SlimSerializable]
    public abstract class Operation : ILogger
    {
        internal Operation()
        {
        }

        /// <summary>
        /// Occurs when a message is logged from the operation.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<LogMessageEventArgs> MessageLogged;

        /// <summary>
        /// Generates a rich documentation description of the operation.
        /// </summary>
        /// <param name="config">Operation configuration used to populate the documentation.</param>
        /// <returns>The rich description.</returns>
        protected abstract ExtendedRichDescription GetDescription(IOperationConfiguration config);

        /// <summary>
        /// Gets the running progress percentage of the operation, or null if this is unavailable.
        /// </summary>
        /// <returns>The running progress percentage of the operation.</returns>
        public virtual OperationProgress GetProgress()
        {
            return null;
        }
        /// <summary>
        /// Logs a message from the operation.
        /// </summary>
        /// <param name="logLevel">The level of the message to log.</param>
        /// <param name="message">The text of the message to log.</param>
        public void Log(MessageLevel logLevel, string message)
        {
            this.OnMessageLogged(new LogMessageEventArgs(logLevel, message));
        }
        /// <summary>
        /// Gets a rich documentation description of the specified operation type.
        /// </summary>
        /// <param name="operationType">Type of operation to document.</param>
        /// <param name="statement">The execution statement used to generate the description.</param>
        /// <returns>The rich documentation description.</returns>
        public static ExtendedRichDescription GetDescription(Type operationType, ActionStatement statement)
        {
            if (operationType == null)
                throw new ArgumentNullException("operationType");
            if (statement == null)
                throw new ArgumentNullException("statement");

            return ((Operation)SlimActivator.CreateInstance(operationType)).GetDescription(new OperationConfiguration(operationType, statement));
        }

        protected async Task<int> ExecuteCommandLineAsync(IOperationExecutionContext context, RemoteProcessStartInfo startInfo)
        {
            if (context == null)
                throw new ArgumentNullException(nameof(context));
            if (startInfo == null)
                throw new ArgumentNullException(nameof(startInfo));

            var processExecuter = context.Agent.GetService<IRemoteProcessExecuter>();
            using (var process = processExecuter.CreateProcess(startInfo))
            {
                process.OutputDataReceived += (s, e) => this.LogProcessOutput(e.Data);
                process.ErrorDataReceived += (s, e) => this.LogProcessError(e.Data);
                process.Start();

                await process.WaitAsync(context.CancellationToken).ConfigureAwait(false);
                return process.ExitCode ?? -1;
            }
        }
        protected virtual void LogProcessOutput(string text)
        {
            if (!string.IsNullOrWhiteSpace(text))
                this.LogDebug(text);
        }
        protected virtual void LogProcessError(string text)
        {
            if (!string.IsNullOrWhiteSpace(text))
                this.LogError(text);
        }
        protected virtual void OnMessageLogged(LogMessageEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            this.MessageLogged?.Invoke(this, e);
        }

        internal async Task<int> ExecuteCommandLineLocalAsync(IRemoteOperationExecutionContext context, RemoteProcessStartInfo startInfo)
        {
            if (context == null)
                throw new ArgumentNullException(nameof(context));
            if (startInfo == null)
                throw new ArgumentNullException(nameof(startInfo));

            using (var process = new LocalProcess(startInfo))
            {
                process.OutputDataReceived += (s, e) => this.LogProcessOutput(e.Data);
                process.ErrorDataReceived += (s, e) => this.LogProcessError(e.Data);
                process.Start();

                await process.WaitAsync(context.CancellationToken).ConfigureAwait(false);
                return process.ExitCode ?? -1;
            }
        }
    }
}
