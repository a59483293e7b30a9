/*
 * Wraps one raw argument string and converts it either to a single string, with null turned into
 * empty, or to a sequence of strings. A raw value written as an "@(...)" array literal is expanded
 * into its items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Privobex.ExecutionEngine.Variables;

namespace Privobex.Otter.Extensibility.Operations
{
    public struct OperationConfigurationValue
    {
        private string rawValue;
        public OperationConfigurationValue(string rawValue)
        {
            this.rawValue = rawValue;
        }

        public static implicit operator string(OperationConfigurationValue value)
        {
            return value.ToString();
        }
        public static implicit operator string[](OperationConfigurationValue value)
        {
            return value.AsEnumerable().ToArray();
        }

        public IEnumerable<string> AsEnumerable()
        {
            // A null or empty value gives no items, so the string[] conversion yields an empty
            // array and not an array holding one empty string.
            if (string.IsNullOrEmpty(this.rawValue))
                return Enumerable.Empty<string>();

            // The value is parsed only when it starts with "@(", and it expands only when the
            // parse gives exactly one value that is an ArrayTextValue. If parsing throws, or gives
            // any other shape, the whole raw string is returned as one item.
            if (this.rawValue.StartsWith("@("))
            {
                try
                {
                    var processedValue = ProcessedString.Parse(this.rawValue);
                    if (processedValue.Values.Count == 1)
                    {
                        var arrayValue = processedValue.Values[0] as ArrayTextValue;
                        if (arrayValue != null)
                            return arrayValue.Items.Select(i => i.ToString());
                    }
                }
                catch
                {
                }
            }

            return new[] { this.rawValue };
        }

        public override string ToString()
        {
            return this.rawValue ?? string.Empty;
        }
    }
}
