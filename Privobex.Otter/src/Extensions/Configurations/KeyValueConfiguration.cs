/*
 * A persisted configuration made of a type, a key and a value, stored under its type name and key
 * as serialized XML.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using Privobex.Diagnostics;
using Privobex.Otter.Extensibility.Configurations;
using Privobex.Serialization;

namespace Privobex.Otter.Extensions.Configurations
{
    [DisplayName("Key Value Pair")]
    [Description("A configuration that describes any aspect of a server as a key/value pair, primarily designed for use by scripts.")]
    public sealed class KeyValueConfiguration : PersistedConfiguration
    {
        [Persistent]
        public string Type { get; set; } = "General";

        [Persistent]
        public string Key { get; set; }
        [Persistent]
        public string Value { get; set; }

        /// <summary>
        /// Null Type or Key fall back to fixed text, so these two names are never null.
        /// </summary>
        public override string ConfigurationTypeName => this.Type ?? "General";
        public override string ConfigurationKey => this.Key ?? "<< no key >>";

        public override Task PersistAsync(ConfigurationPersistenceContext context)
        {
            // A null or empty key skips storage with a logged warning and returns a completed task
            // instead of throwing.
            if (string.IsNullOrEmpty(this.Key))
            {
                context.Logger.LogWarning($"No key was specified for {this.Type}, and thus the configuration cannot be persisted.");
                return PrivobexLib.NullTask;
            }

            // Type name and key identify the stored entry; the whole object, serialized, is its
            // content.
            return context.StoreConfigurationValueAsync(
                this.ConfigurationTypeName,
                this.ConfigurationKey,
                Persistence.SerializeToPersistedObjectXml(this)
            );
        }
    }
}
