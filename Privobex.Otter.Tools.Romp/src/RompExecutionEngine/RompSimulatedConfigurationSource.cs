/*
 * Supplies stored configuration for dry runs from a JSON file instead of the server. Load reads a
 * top-level "data" array and creates each entry's configuration class by its display name. It
 * copies the entry's values onto the instance and files it under the type name plus "::" plus the
 * configuration key. GetConfiguration rebuilds the same key from an Ensure operation's template,
 * so both sides must format the key identically.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Privobex.Consolation;
using Privobex.ExecutionEngine;
using Privobex.Otter.Extensibility.Configurations;
using Privobex.Otter.Extensibility.Operations;
using Privobex.Otter.PlanExecuter;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Privobex.Otter.Tools.Romp.RompExecutionEngine
{
    internal sealed class RompSimulatedConfigurationSource : SimulatedConfigurationSource
    {
        private readonly Dictionary<string, PersistedConfiguration> config;

        private RompSimulatedConfigurationSource(Dictionary<string, PersistedConfiguration> config)
        {
            this.config = config;
        }

        /// <summary>
        /// Operations that are not Ensure operations, Ensure operations without a template, and
        /// keys absent from the file all get null.
        /// </summary>
        public override PersistedConfiguration GetConfiguration(ICollectingOperation operation)
        {
            if (!(operation is EnsureOperation ensure))
                return null;

            var template = ensure.GetConfigurationTemplate();
            if (template == null)
                return null;

            this.config.TryGetValue(template.ConfigurationTypeName + "::" + template.ConfigurationKey, out var result);

            return result;
        }

        public static RompSimulatedConfigurationSource Load(string fileName)
        {
            using (var file = File.OpenText(fileName))
            using (var jsonReader = new JsonTextReader(file))
            {
                return Load(jsonReader);
            }
        }
        public static RompSimulatedConfigurationSource Load(JsonTextReader reader)
        {
            var serializer = new JsonSerializer();
            // A missing "data" property, or an entry without "configType", makes deserialization
            // throw, since both are marked Required.Always.
            var container = serializer.Deserialize<RompConfigDataSet>(reader);

            var config = new Dictionary<string, PersistedConfiguration>();

            foreach (var data in container.Data)
            {
                var configuration = RompTemplateMapper.CreateConfigurationInstance(data.ConfigType);
                var props = ParseObject(data.ConfigValue);

                // Values are assigned by name through the script property mapper; the dictionary
                // built by ParseObject ignores the letter case of JSON property names.
                ScriptPropertyMapper.SetNamedProperties(configuration, props);

                // The key is computed from the instance after its properties are set, and a later
                // entry with the same type and key replaces an earlier one.
                config[configuration.ConfigurationTypeName + "::" + configuration.ConfigurationKey] = configuration;
            }

            return new RompSimulatedConfigurationSource(config);
        }

        /// <summary>
        /// Builds a case-insensitive name-to-value map. Properties whose value is null are left out
        /// entirely rather than stored as empty, and a missing object gives an empty map.
        /// </summary>
        private static Dictionary<string, RuntimeValue> ParseObject(JObject obj)
        {
            var values = new Dictionary<string, RuntimeValue>(System.StringComparer.OrdinalIgnoreCase);

            foreach (var prop in obj?.Properties() ?? Enumerable.Empty<JProperty>())
            {
                if (TryParseToken(prop.Value, out var value))
                    values[prop.Name] = value;
            }

            return values;
        }
        private static bool TryParseToken(JToken t, out RuntimeValue value)
        {
            // Scalar tokens of every kind become their string form, arrays become lists, and
            // objects become maps, recursively. Null and undefined report false, and comments, raw
            // values and other token types throw a console error. For example, {"Port": 80,
            // "Tags": ["a", null]} yields Port as the text "80" and Tags as the list "a", "".
            switch (t.Type)
            {
                case JTokenType.Boolean:
                case JTokenType.Date:
                case JTokenType.Float:
                case JTokenType.Guid:
                case JTokenType.Integer:
                case JTokenType.String:
                case JTokenType.TimeSpan:
                case JTokenType.Uri:
                    value = t.Value<string>();
                    return true;
                case JTokenType.Array:
                    // ParseArray yields lazily, so ToList materialises the elements here.
                    value = new RuntimeValue(ParseArray((JArray)t).ToList());
                    return true;
                case JTokenType.Object:
                    value = new RuntimeValue(ParseObject((JObject)t));
                    return true;

                case JTokenType.Null:
                case JTokenType.Undefined:
                    value = default(RuntimeValue);
                    return false;

                default:
                    throw new ConsoleCommandException("Unexpected JSON.");
            }
        }
        /// <summary>
        /// Nulls inside an array become empty strings instead of being dropped, which keeps the
        /// element count and positions of the JSON array.
        /// </summary>
        private static IEnumerable<RuntimeValue> ParseArray(JArray a)
        {
            foreach (var t in a)
            {
                if (TryParseToken(t, out var value))
                    yield return value;
                else
                    yield return string.Empty;
            }
        }

        /// <summary>
        /// Shape of the simulation file's root object.
        /// </summary>
        [JsonObject]
        private sealed class RompConfigDataSet
        {
            [JsonProperty("data", Required = Required.Always)]
            public RompConfigTemplateData[] Data { get; set; }
        }

        /// <summary>
        /// One entry of the data array; configValue holds the property values that ParseObject
        /// converts.
        /// </summary>
        [JsonObject]
        private sealed class RompConfigTemplateData
        {
            [JsonProperty("configType", Required = Required.Always)]
            public string ConfigType { get; set; }
            [JsonProperty("configKey")]
            public string ConfigKey { get; set; }
            [JsonProperty("configValue")]
            public JObject ConfigValue { get; set; }
            [JsonProperty("drifted")]
            public bool? Drifted { get; set; }
        }
    }
}
