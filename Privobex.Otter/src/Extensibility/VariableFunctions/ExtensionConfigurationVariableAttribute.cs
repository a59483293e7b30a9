/*
 * Class-level settings: the expected value data type, a suggestion provider type, and whether the
 * variable is required; inherited by subclasses.
 */
using System;

namespace Privobex.Otter.Extensibility.VariableFunctions
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class ExtensionConfigurationVariableAttribute : Attribute
    {
        public ExpectedValueDataType Type { get; set; }
        public Type SuggestionProvider { get; set; }
        public bool Required { get; set; }
    }
}
