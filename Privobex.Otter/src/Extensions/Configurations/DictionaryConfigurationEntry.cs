/*
 * One serializable key/value pair, used as the persisted form of a dictionary entry.
 */
using Privobex.Serialization;

namespace Privobex.Otter.Extensions.Configurations
{
    [SlimSerializable]
    public sealed class DictionaryConfigurationEntry
    {
        [Persistent]
        public string Key { get; set; }
        [Persistent]
        public string Value { get; set; }
    }
}
