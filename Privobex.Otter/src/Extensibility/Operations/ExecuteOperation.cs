using System;
using System.Threading.Tasks;
using Privobex.Diagnostics;
using Privobex.Otter.Extensibility.Configurations;
using Privobex.Otter.Extensibility.Credentials;

namespace Privobex.Otter.Extensibility.Operations
{
    /// <summary>
    /// Provides a base class for operations that execute arbitrary commands on on a target system.
    /// </summary>
    [Serializable]
    public abstract class ExecuteOperation : Operation, IExecutingOperation
    {
        protected internal static Task Complete { get; } = Task.FromResult<object>(null);

        protected ExecuteOperation()
        {
        }

        /// <summary>
        /// Executes the operation.
        /// </summary>
        /// <param name="context">The operation context.</param>
        public abstract Task ExecuteAsync(IOperationExecutionContext context);
    }
}
