using System;
using System.Linq;
using System.Threading.Tasks;
using Privobex.Diagnostics;
using Privobex.Otter.Data.Domains;
using Privobex.Otter.Extensibility.Configurations;
using Privobex.Otter.Extensibility.Credentials;

namespace Privobex.Otter.Extensibility.Operations
{
    /// <summary>
    /// Provides a base class for operations that collect configuration details from a target system.
    /// </summary>
    [Serializable]
    public abstract class CollectOperation : Operation, ICollectingOperation
    {
        protected CollectOperation() 
        {
        }

        /// <summary>
        /// Collects configuration details from a target.
        /// </summary>
        /// <param name="context">The operation context.</param>
        /// <returns>The collected configuration.</returns>
        public abstract Task<PersistedConfiguration> CollectAsync(IOperationExecutionContext context);
        /// <summary>
        /// Persists the configuration.
        /// </summary>
        /// <param name="config">The configuration to persist.</param>
        /// <param name="context">Input context.</param>
        public virtual void Store(PersistedConfiguration config, ConfigurationPersistenceContext context)
        {
            config.PersistAsync(context).WaitAndUnwrapExceptions();
        }

        protected static Task<PersistedConfiguration> Complete(PersistedConfiguration config) => Task.FromResult(config);
    }
}
