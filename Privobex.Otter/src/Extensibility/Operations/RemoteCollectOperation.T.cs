/*
 * Narrows a remote collect operation to one configuration type: subclasses implement
 * RemoteCollectConfigAsync returning TConfig, and the sealed RemoteCollectAsync hands that result
 * on as a PersistedConfiguration. Storing is routed through the overridable StoreConfig.
 */
using System;
using System.Threading.Tasks;
using Privobex.Otter.Extensibility.Configurations;

namespace Privobex.Otter.Extensibility.Operations
{
    [Serializable]
    public abstract class RemoteCollectOperation<TConfig> : RemoteCollectOperation
        where TConfig : PersistedConfiguration, new()
    {
        protected abstract Task<TConfig> RemoteCollectConfigAsync(IRemoteOperationExecutionContext context);

        public virtual void StoreConfig(PersistedConfiguration config, ConfigurationPersistenceContext context)
        {
            // base.Store runs RemoteCollectOperation's implementation, not the sealed override
            // here, so this default does not loop back into StoreConfig.
            base.Store(config, context);
        }
        public sealed override void Store(PersistedConfiguration config, ConfigurationPersistenceContext context)
        {
            this.StoreConfig(config, context);
        }

        protected internal sealed override async Task<PersistedConfiguration> RemoteCollectAsync(IRemoteOperationExecutionContext context)
        {
            return await this.RemoteCollectConfigAsync(context);
        }
    }
}
