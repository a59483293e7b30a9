using System;
using System.Linq;
using System.Threading.Tasks;
using Privobex.Diagnostics;
using Privobex.Documentation;
using Privobex.Otter.Extensibility.Configurations;
using Privobex.Otter.Extensibility.Credentials;
using Privobex.Serialization;
using Privobex.Otter.Data.Domains;

namespace Privobex.Otter.Extensibility.Operations
{
    /// <summary>
    /// Provides a base class for operations that both collect configuration information
    /// from an agent and enforce a desired configuration state.
    /// </summary>
    [Serializable]
    public abstract class EnsureOperation : Operation, IComparingOperation, ICollectingOperation, IExecutingOperation
    {
        protected EnsureOperation() 
        {
        }

        /// <summary>
        /// Collects configuration details from a target.
        /// </summary>
        /// <param name="context">The operation context.</param>
        public abstract Task<PersistedConfiguration> CollectAsync(IOperationExecutionContext context);
        /// <summary>
        /// Returns the configuration that describes the desired configuration state of the resource.
        /// </summary>
        /// <returns>The configuration.</returns>
        public abstract PersistedConfiguration GetConfigurationTemplate();
        /// <summary>
        /// Configures the target.
        /// </summary>
        /// <param name="context">The operation context.</param>
        public abstract Task ConfigureAsync(IOperationExecutionContext context);

        /// <summary>
        /// Compares the template configuration to the configuration retrieved from the target system.
        /// </summary>
        /// <param name="other">The other configuration to compare.</param>
        /// <returns>An instance of <see cref="ComparisonResult"/> describing the differences between the two configurations.</returns>
        public virtual ComparisonResult Compare(PersistedConfiguration other)
        {
            var template = this.GetConfigurationTemplate();
            if (template == null)
                throw new InvalidOperationException("GetConfigurationTemplate returned null.");

            if (template is IHasCredentials templateWithCreds)
                templateWithCreds.SetValues();

            return template.Compare(other);
        }
        /// <summary>
        /// Persists the configuration.
        /// </summary>
        /// <param name="config">The configuration to persist.</param>
        /// <param name="context">Input context.</param>
        [Obsolete]
        public virtual void Store(PersistedConfiguration config, ConfigurationPersistenceContext context)
        {
            if (config == null)
                throw new ArgumentNullException("config");
            if (context == null)
                throw new ArgumentNullException("context");

            config.PersistAsync(context).WaitAndUnwrapExceptions();
        }
        /// <summary>
        /// Associates the comparison of the actual and desired configuration states with the resource's configuration status data.
        /// </summary>
        /// <param name="actual">The configuration retrieved from the target system.</param>
        /// <param name="results">The results of comparing the desired configuration with the actual configuration.</param>
        /// <param name="context">Input context.</param>
        public virtual void StoreConfigurationStatus(PersistedConfiguration actual, ComparisonResult results, ConfigurationPersistenceContext context)
        {
            if (actual == null)
                throw new ArgumentNullException("actual");
            if (results == null)
                throw new ArgumentNullException("results");
            if (context == null)
                throw new ArgumentNullException("context");

            context.SetConfigurationStatusAsync(actual.ConfigurationTypeName, actual.ConfigurationKey, results.AreEqual ? ServerConfigurationStatus.Current : ServerConfigurationStatus.Drifted).WaitAndUnwrapExceptions();
        }
        /// <summary>
        /// Called by Otter when adding custom state values to the input for this operation.
        /// </summary>
        /// <param name="state">The state.</param>
        public virtual void AddCustomInputStateValues(OperationInputState state)
        {
        }

        protected static Task Complete() => ExecuteOperation.Complete;
        protected static Task<PersistedConfiguration> Complete(PersistedConfiguration config) => Task.FromResult(config);

        Task IExecutingOperation.ExecuteAsync(IOperationExecutionContext context) => this.ConfigureAsync(context);
    }

    /// <summary>
    /// Provides a base class for operations that both collect configuration information
    /// from an agent and enforce a desired configuration state.
    /// </summary>
    /// <typeparam name="TConfig">Type of configuration used by this operation.</typeparam>
    public abstract class EnsureOperation<TConfig> : EnsureOperation, ITemplateContainer<TConfig>
        where TConfig : PersistedConfiguration, new()
    {
        protected EnsureOperation() 
        {
        }

        /// <summary>
        /// Gets or sets the template that defines the desired configuration of the resource.
        /// </summary>
        [Persistent]
        public TConfig Template { get; set; }

        public override PersistedConfiguration GetConfigurationTemplate() => this.Template;
    }
}
