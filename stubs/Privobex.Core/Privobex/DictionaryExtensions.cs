// Stands in for the maker's support library: dictionary look-up that gives the default value for a missing key.
using System.Collections.Generic;

namespace Privobex
{
    public static partial class DictionaryExtensions
    {
        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            return dictionary.TryGetValue(key, out var value) ? value : default;
        }
    }
}
