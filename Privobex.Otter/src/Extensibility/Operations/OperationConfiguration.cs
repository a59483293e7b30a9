/*
 * Looks up the value a script supplies for a named property of an operation, using a parsed action
 * statement. A single positional argument is bound to the type's DefaultProperty. Otherwise the
 * property's ScriptAlias names are matched against the statement's named arguments, and a string
 * DefaultValue on the property is the last fallback. The type inspected is the T of an
 * ITemplateContainer<T> the operation implements, or else the operation type itself. The alias map
 * is built by reflection on first use and then reused by later lookups on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Privobex.ExecutionEngine;
using Privobex.ExecutionEngine.Variables;

namespace Privobex.Otter.Extensibility.Operations
{
    internal sealed class OperationConfiguration : IOperationConfiguration
    {
        private readonly ActionStatement statement;
        private readonly string defaultPropertyName;
        private readonly OperationConfigurationValue defaultArgumentValue;
        private readonly Lazy<ILookup<string, string>> namedArgumentPropertyMap;
        private Type configurationType;

        public OperationConfiguration(Type operationType, ActionStatement statement)
        {
            if (operationType == null)
                throw new ArgumentNullException(nameof(operationType));
            if (statement == null)
                throw new ArgumentNullException(nameof(statement));

            // For a template container, the properties and attributes of the configuration type
            // are read instead of those of the operation class.
            this.configurationType = ExtractTemplateContainerType(operationType) ?? operationType;

            this.statement = statement;
            var defaultProperty = this.configurationType.GetCustomAttribute<System.ComponentModel.DefaultPropertyAttribute>();
            // Default-property binding needs exactly one positional argument. With zero, or with
            // two or more, nothing is bound, although DefaultArgument still returns the first one.
            if (!string.IsNullOrEmpty(defaultProperty?.Name) && statement.PositionalArguments.Count == 1)
            {
                this.defaultPropertyName = defaultProperty.Name;
                this.defaultArgumentValue = new OperationConfigurationValue(statement.PositionalArguments[0]);
            }

            // Lazy postpones the reflection until a lookup gets past the default-property check,
            // and then builds the map only once.
            this.namedArgumentPropertyMap = new Lazy<ILookup<string, string>>(() => GetNamedArgumentPropertyMap(this.configurationType));
        }

        public OperationConfigurationValue this[string propertyName]
        {
            get { return this.GetValue(propertyName); }
        }

        public string DefaultArgument
        {
            get { return this.statement.PositionalArguments.Count > 0 ? this.statement.PositionalArguments[0] : null; }
        }

        public IReadOnlyDictionary<string, string> NamedArguments
        {
            get { return this.statement.Arguments; }
        }

        public IReadOnlyDictionary<string, RuntimeVariableName> OutArguments
        {
            get { return this.statement.OutArguments; }
        }

        private OperationConfigurationValue GetValue(string propertyName)
        {
            // The default property's positional value wins over any named argument given for the
            // same property.
            if (propertyName == this.defaultPropertyName)
                return this.defaultArgumentValue;

            // ILookup returns an empty sequence for an unknown property, so a property without
            // aliases moves on to the DefaultValue step. When a property has several aliases, the
            // first one found in the arguments supplies the value.
            foreach (var scriptName in this.namedArgumentPropertyMap.Value[propertyName])
            {
                string scriptValue;
                if (this.statement.Arguments.TryGetValue(scriptName, out scriptValue))
                    return new OperationConfigurationValue(scriptValue);
            }

            var prop = this.configurationType.GetProperty(propertyName);
            // Only string DefaultValue values are used; a value of any other type becomes null
            // through the as-cast and is skipped.
            string defaultValue = prop?.GetCustomAttribute<System.ComponentModel.DefaultValueAttribute>()?.Value as string;
            if (defaultValue != null)
                return new OperationConfigurationValue(defaultValue);

            // The default struct has a null raw value, which reads as an empty string or as an
            // empty sequence.
            return default(OperationConfigurationValue);
        }

        private static ILookup<string, string> GetNamedArgumentPropertyMap(Type operationType)
        {
            // Only aliases on public instance properties are collected, and empty aliases are
            // skipped. A property that carries several ScriptAlias attributes gets several entries
            // under its name.
            return (from p in operationType.GetProperties(BindingFlags.Instance | BindingFlags.Public)
                    from a in p.GetCustomAttributes<ScriptAliasAttribute>()
                    where !string.IsNullOrEmpty(a.Alias)
                    select new KeyValuePair<string, string>(p.Name, a.Alias)).ToLookup(p => p.Key, p => p.Value);
        }

        private static Type ExtractTemplateContainerType(Type type)
        {
            // This returns null when no ITemplateContainer<> interface is implemented, and the
            // constructor then falls back to the operation type.
            return (from t in type.GetInterfaces()
                    where t.IsGenericType && t.GetGenericTypeDefinition() == typeof(ITemplateContainer<>)
                    select t.GetGenericArguments()[0]).FirstOrDefault();
        }
    }
}
