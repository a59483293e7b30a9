/*
 * Reads all configuration key/value rows from the database into a case-insensitive dictionary,
 * exposed through a shared static LazyCached whose factory is ReadConfigValues.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Privobex.Otter.Data;
using Privobex.Otter.Data.Tables;

namespace Privobex.Otter
{
    internal static class InternalConfig
    {
        public static readonly LazyCached<Dictionary<string, string>> Cache = new LazyCached<Dictionary<string, string>>(ReadConfigValues);

        private static Dictionary<string, string> ReadConfigValues()
        {
            // Keys are compared ignoring case, so rows whose names differ only by case count as
            // duplicates and make ToDictionary throw an ArgumentException.
            return DB.Configuration_GetValues().ToDictionary(v => v.Key_Name, v => v.Value_Text, StringComparer.OrdinalIgnoreCase);
        }
    }
}
