using System;
using Privobex.Otter.Data.Domains;
using System.Linq;
using System.Threading.Tasks;
using Privobex.Diagnostics;
using Privobex.Otter.Extensibility.Configurations;
using Privobex.Otter.Extensibility.Credentials;

namespace Privobex.Otter.Extensibility.Operations
{
    /// <summary>
    /// Provides a base class for operations that collect configuration details from a target system.
    /// </summary>
    /// <typeparam name="TConfig">Type of configuration collected by this operation.</typeparam>
    [Serializable]
    [Undisclosed]
    public abstract class CollectOperation<TConfig> : CollectOperation where TConfig : PersistedConfiguration, new()
    {
        /// <summary>
        /// Collects configuration details from a target.
        /// </summary>
        /// <param name="context">The operation context.</param>
        /// <returns>The collected configuration.</returns>
        public abstract Task<TConfig> CollectConfigAsync(IOperationExecutionContext context);
        public sealed override async Task<PersistedConfiguration> CollectAsync(IOperationExecutionContext context) => await this.CollectConfigAsync(context);
        /// <summary>
        /// Persists the configuration.
        /// </summary>
        /// <param name="config">The configuration to persist.</param>
        /// <param name="context">Input context.</param>
        public sealed override void Store(PersistedConfiguration config, ConfigurationPersistenceContext context) => this.StoreConfig(config, context);
        public virtual void StoreConfig(PersistedConfiguration config, ConfigurationPersistenceContext context) => base.Store(config, context);

        protected static new Task<TConfig> Complete(TConfig config) => Task.FromResult(config);
    }
}
