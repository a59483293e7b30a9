/*
 * Turns an operation name into the configuration type its Ensure operation works with, and writes
 * a fill-in JSON template for that type. GetConfigurationType resolves the operation through the
 * extension manager. WriteDefaultConfiguration builds on it, writing a type/data object whose
 * properties carry inline comments from FormatType about whether they are required and what form
 * their values take. CreateConfigurationInstance works the other way: it finds a configuration
 * class by its display name so that loaded JSON can become an instance again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using Privobex.Consolation;
using Privobex.Documentation;
using Privobex.ExecutionEngine.Metadata;
using Privobex.Otter.Extensibility;
using Privobex.Otter.Extensibility.Configurations;
using Privobex.Otter.Extensibility.Operations;
using Privobex.Serialization;
using Newtonsoft.Json;

namespace Privobex.Otter.Tools.Romp
{
    internal static class RompTemplateMapper
    {
        public static Type GetConfigurationType(string operationName)
        {
            var qualifiedName = Privobex.ExecutionEngine.QualifiedName.Parse(operationName);

            var type = ExtensionsManager.TryGetOperation(qualifiedName.Namespace, qualifiedName.Name);
            if (type == null)
            {
                throw new ConsoleCommandException($"Could not resolve operation \"{operationName}\". Are you missing an extension?");
            }
            // Only Ensure operations are accepted; any other operation raises a console error
            // rather than returning null, which callers would treat as the placeholder case.
            if (!type.IsSubclassOf(typeof(EnsureOperation)))
            {
                throw new ConsoleCommandException($"Operation \"{operationName}\" is not an Ensure operation.");
            }

            // The configuration type is the T of the first ITemplateContainer<T> interface the
            // operation implements; an operation without one yields null, which
            // WriteDefaultConfiguration handles as an arbitrary operation.
            return type.GetInterfaces()
                .Where(t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(ITemplateContainer<>))
                .Select(t => t.GetGenericArguments()[0])
                .FirstOrDefault();
        }

        public static PersistedConfiguration CreateConfigurationInstance(string typeName)
        {
            // Extensions must finish loading first, or their configuration types would be missing
            // from the assembly scan below.
            ExtensionsManager.WaitForInitialization();

            // Dynamic assemblies are skipped because reading ExportedTypes on them throws.
            // Matching is on the exact, case-sensitive DisplayName, and the first match wins if
            // two classes share one.
            var type = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic)
                .SelectMany(a => a.ExportedTypes, (a, t) => new { a, t })
                .Where(a => a.t.IsSubclassOf(typeof(PersistedConfiguration)) && !a.t.IsAbstract)
                .Where(a => a.t.GetCustomAttribute<DisplayNameAttribute>()?.DisplayName == typeName)
                .Select(a => a.t)
                .FirstOrDefault();

            if (type == null)
            {
                throw new ConsoleCommandException($"Could not resolve configuration type \"{typeName}\". Are you missing an extension?");
            }

            // The matched type needs a public parameterless constructor for Activator to create
            // it.
            return (PersistedConfiguration)Activator.CreateInstance(type);
        }

        public static void WriteDefaultConfiguration(string operationName, TextWriter writer)
        {
            var configType = GetConfigurationType(operationName);
            if (configType != null)
            {
                // A fresh instance supplies both the name written under "type" and the fallback
                // defaults read from its properties.
                var config = (PersistedConfiguration)Activator.CreateInstance(configType);

                // Only properties that have a script alias and are marked persistent are written.
                // They are ordered required first, then keys, then by alias, so a required key
                // comes before an optional key, which comes before a plain optional property. Each
                // value is the DefaultValueAttribute value if one is present, otherwise whatever
                // the new instance holds.
                IEnumerable<(string propertyName, object defaultValue, bool isKey, Type propType, bool required)> props =
                    from p in config.GetType().GetProperties().Select(p => new { p, sa = p.GetCustomAttribute<ScriptAliasAttribute>() })
                    where p.sa != null && Attribute.IsDefined(p.p, typeof(PersistentAttribute))
                    let @isKey = Attribute.IsDefined(p.p, typeof(ConfigurationKeyAttribute))
                    let @required = Attribute.IsDefined(p.p, typeof(RequiredAttribute))
                    orderby @required descending, isKey descending, p.sa.Alias
                    select (p.sa.Alias, p.p.GetCustomAttribute<DefaultValueAttribute>()?.Value ?? p.p.GetValue(config), isKey, p.p.PropertyType, @required);

                // CloseOutput is false so that disposing the JSON writer leaves the caller's
                // writer open.
                using (var jsonWriter = new JsonTextWriter(writer)
                {
                    CloseOutput = false,
                    Formatting = Formatting.Indented
                })
                {
                    jsonWriter.WriteStartObject();
                    jsonWriter.WritePropertyName("type");
                    jsonWriter.WriteValue(config.ConfigurationTypeName);
                    jsonWriter.WritePropertyName("data");
                    jsonWriter.WriteStartObject();
                    foreach (var p in props)
                    {
                        jsonWriter.WritePropertyName(p.propertyName);

                        var comment = string.Empty;
                        // A key property is labelled required even without a Required attribute. A
                        // required int property that is not a key, for example, gets the comment
                        // "[REQUIRED] integer".
                        if (p.isKey)
                            comment = "[KEY, REQUIRED] ";
                        else if (p.required)
                            comment = "[REQUIRED] ";

                        comment += FormatType(p.propType);

                        jsonWriter.WriteComment(comment);
                        jsonWriter.WriteValue(p.defaultValue);
                    }
                    jsonWriter.WriteEndObject();
                    jsonWriter.WriteEndObject();
                }
            }
            else
            {
                // must be an arbitrary operation, we'll just throw some placeholder properties that will perform a template lookup
                using (var jsonWriter = new JsonTextWriter(writer)
                {
                    CloseOutput = false,
                    Formatting = Formatting.Indented
                })
                {
                    // The operation name itself goes under "type", and a required Key and Value
                    // are both written as null for the user to fill in.
                    jsonWriter.WriteStartObject();
                    jsonWriter.WritePropertyName("type");
                    jsonWriter.WriteValue(operationName);
                    jsonWriter.WritePropertyName("data");
                    jsonWriter.WriteStartObject();
                    jsonWriter.WritePropertyName("Key");
                    var comment = "[KEY, REQUIRED] " + FormatType(typeof(string));
                    jsonWriter.WriteComment(comment);
                    jsonWriter.WriteNull();
                    jsonWriter.WritePropertyName("Value");
                    comment = "[REQUIRED] " + FormatType(typeof(string));
                    jsonWriter.WriteComment(comment);
                    jsonWriter.WriteNull();
                    jsonWriter.WriteEndObject();
                    jsonWriter.WriteEndObject();
                }
            }
        }

        /// <summary>
        /// Describes a property type in words for the template comments. Nullable types are
        /// described by their underlying type, so int? gives "integer", and any type not listed
        /// falls back to "text".
        /// </summary>
        private static string FormatType(Type type)
        {
            string typeName;
            var actualType = Nullable.GetUnderlyingType(type) ?? type;
            // The date/time example is the current local time in round-trip "o" format, so
            // template output differs on every run.
            if (actualType == typeof(bool))
                typeName = "true/false";
            else if (actualType == typeof(int) || actualType == typeof(long))
                typeName = "integer";
            else if (actualType == typeof(DateTime))
                typeName = $"date/time (ex: {DateTime.Now.ToString("o")})";
            else if (actualType.IsEnum)
            {
                // Flags enums list all their names as a combinable set, while plain enums join
                // their names with slashes, so an enum with members A and B gives "A/B".
                if (Attribute.IsDefined(actualType, typeof(FlagsAttribute)))
                    typeName = $"any combination of [{string.Join(", ", Enum.GetNames(actualType))}]";
                else
                    typeName = string.Join("/", Enum.GetNames(actualType));
            }
            else
                typeName = "text";

            return typeName;
        }
    }
}
