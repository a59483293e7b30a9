/*
 * Reads and writes configuration values by key for the static properties of a TConfig class.
 * Readers look the key up in InternalConfig.Cache and parse it with the invariant culture. The
 * Int32, Boolean and DateTime readers give null when the key is absent or does not parse. Writers
 * store the text through DB.Configuration_SetValue and then reset the cache, so the next read
 * loads the new value. CallerMemberName supplies the key from the calling member's name, so each
 * property calls these helpers from its own getter or setter.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using Privobex.Otter.Data;

namespace Privobex.Otter
{
    /// <summary>
    /// Base of the configuration value classes: each static property reads and writes the value keyed by its own name,
    /// prefixed with its class's name when the class is nested (e.g. "Smtp.Host").
    /// </summary>
    public abstract class OtterConfig<TConfig>
    {
        protected OtterConfig()
        {
        }

        protected static string ReadValue([CallerMemberName] string propertyName = null)
        {
            InternalConfig.Cache.Value.TryGetValue(GetKey(propertyName), out var value);
            return value;
        }
        protected static int? ReadInt32([CallerMemberName] string propertyName = null)
        {
            return int.TryParse(ReadValue(propertyName), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : (int?)null;
        }
        protected static bool? ReadBoolean([CallerMemberName] string propertyName = null)
        {
            return bool.TryParse(ReadValue(propertyName), out bool value) ? value : (bool?)null;
        }
        protected static DateTime? ReadDateTime([CallerMemberName] string propertyName = null)
        {
            return DateTime.TryParse(ReadValue(propertyName), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var value) ? value : (DateTime?)null;
        }
        protected static string[] ReadArray([CallerMemberName] string propertyName = null)
        {
            // A missing value gives an empty array. Otherwise the value is split on CR and LF with
            // blank lines dropped, which reverses WriteArray's join with Environment.NewLine.
            return (ReadValue(propertyName) ?? string.Empty).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        protected static void WriteValue(string value, [CallerMemberName] string propertyName = null)
        {
            DB.Configuration_SetValue(GetKey(propertyName), value);
            InternalConfig.Cache.Reset();
        }
        protected static void WriteValue(int value, [CallerMemberName] string propertyName = null) => WriteValue(value.ToString(CultureInfo.InvariantCulture), propertyName);
        protected static void WriteValue(bool value, [CallerMemberName] string propertyName = null) => WriteValue(value ? "true" : "false", propertyName);
        /// <summary>
        /// The round-trip format "o" is what ReadDateTime parses with RoundtripKind, so the date's
        /// kind survives. A null date writes null.
        /// </summary>
        protected static void WriteValue(DateTime? value, [CallerMemberName] string propertyName = null) => WriteValue(value?.ToString("o", CultureInfo.InvariantCulture), propertyName);
        protected static void WriteArray(string[] values, [CallerMemberName] string propertyName = null)
        {
            WriteValue(values == null ? null : string.Join(Environment.NewLine, values.Where(v => !string.IsNullOrEmpty(v))), propertyName);
        }

        private static string GetKey(string propertyName)
        {
            var type = typeof(TConfig);
            // A nested class named Smtp gives "Smtp.Host" for its Host property, while a top-level
            // class uses the bare property name.
            return type.DeclaringType == null ? propertyName : type.Name + "." + propertyName;
        }
    }
}
