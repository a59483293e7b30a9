/*
 * Adds a persisted Template of type TConfig to a remote ensure operation and returns it as the
 * configuration template. Because it implements ITemplateContainer<TConfig>,
 * OperationConfiguration reads script arguments against TConfig's properties.
 */
using System;
using Privobex.Otter.Extensibility.Configurations;
using Privobex.Serialization;

namespace Privobex.Otter.Extensibility.Operations
{
    [Serializable]
    public abstract class RemoteEnsureOperation<TConfig> : RemoteEnsureOperation, ITemplateContainer<TConfig>
        where TConfig : PersistedConfiguration, new()
    {
        protected RemoteEnsureOperation()
        {
        }

        [Persistent]
        public TConfig Template { get; set; }

        public override PersistedConfiguration GetConfigurationTemplate()
        {
            return this.Template;
        }
    }
}
