/*
 * Persists a set of string key/value pairs as a configuration, exposing them to the serializer as
 * a list of entries and to callers as a dictionary. The entry list is rebuilt on each read of
 * Items and turned back into a dictionary on each write. A null dictionary behaves as empty in
 * every reader.
 */
using System.Collections.Generic;
using System.Linq;
using Privobex.Otter.Extensibility.Configurations;
using Privobex.Serialization;

namespace Privobex.Otter.Extensions.Configurations
{
    public sealed class DictionaryConfiguration : PersistedConfiguration
    {
        private Dictionary<string, string> dictionary;

        public DictionaryConfiguration() { }

        public DictionaryConfiguration(IDictionary<string, string> dictionary)
        {
            // The input is copied, so later changes to the caller's dictionary are not seen here.
            if (dictionary != null)
                this.dictionary = new Dictionary<string, string>(dictionary);
        }

        [Persistent]
        public IEnumerable<DictionaryConfigurationEntry> Items
        {
            get
            {
                if (this.dictionary == null)
                    return Enumerable.Empty<DictionaryConfigurationEntry>();

                return from e in this.dictionary
                       select new DictionaryConfigurationEntry { Key = e.Key, Value = e.Value };
            }
            set
            {
                if (value == null)
                {
                    this.dictionary = null;
                    return;
                }

                // Duplicate keys keep the first entry only, e.g. entries a=1 then a=2 give a
                // dictionary holding a=1.
                this.dictionary = value
                    // dedupe entries if persisted config contains same key more than once
                    .GroupBy(e => e.Key)
                    .Select(g => g.First())
                    .ToDictionary(
                        e => e.Key,
                        e => e.Value
                    );
            }
        }

        public override IDictionary<string, string> GetPropertiesForDisplay(bool hideEncrypted)
        {
            // Returns the internal dictionary itself, not a copy, and ignores hideEncrypted
            // because nothing here is encrypted.
            return this.dictionary ?? new Dictionary<string, string>();
        }

        public override bool HasEncryptedProperties => false;

        public Dictionary<string, string> ToDictionary()
        {
            // Unlike GetPropertiesForDisplay, this hands out a fresh copy on each call, so callers
            // may change it freely.
            if (this.dictionary == null)
                return new Dictionary<string, string>();
            else
                return new Dictionary<string, string>(this.dictionary);
        }

    }
}
