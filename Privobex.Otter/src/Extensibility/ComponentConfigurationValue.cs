using System;
using System.Collections.Generic;
using System.Linq;
using Privobex.ExecutionEngine;
using Privobex.ExecutionEngine.Variables;

namespace Privobex.Otter.Extensibility
{
    /// <summary>
    /// Represents a string property value of a resource configuration (see <see cref="ComponentConfiguration"/>) that
    /// may or may not include a reference to a configuration variable.
    /// </summary>
    public struct ComponentConfigurationValue
    {
        private string rawValue;

        public ComponentConfigurationValue(string rawValue)
        {
            this.rawValue = rawValue;
        }

        public static implicit operator string(ComponentConfigurationValue value) => value.ToString();
        public static implicit operator string[](ComponentConfigurationValue value) => value.AsEnumerable().ToArray();
        public IEnumerable<string> AsEnumerable()
        {
            if (String.IsNullOrEmpty(this.rawValue))
                return Enumerable.Empty<string>();

            if (this.rawValue.StartsWith("@("))
            {
                try
                {
                    var pstr = ProcessedString.Parse(this.rawValue);

                    if (pstr.Values.Count == 1 && pstr.Values[0] is ArrayTextValue arrayValue)
                        return arrayValue.Items.Select(i => i.ToString());
                }
                catch
                {
                    // if there is an exception, fallback to a single value
                }
            }

            return new[] { this.rawValue };
        }

        public override string ToString() => this.rawValue ?? string.Empty;
    }
}
