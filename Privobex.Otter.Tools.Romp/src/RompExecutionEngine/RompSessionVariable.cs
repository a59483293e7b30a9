/*
 * Keeps named text values for the run in one process-wide dictionary, which the plan executer
 * queries when a plan reads a global variable. SetSessionVariable stores each value as a scalar
 * and replaces any earlier value of the same name. Names match regardless of letter case, so "Foo"
 * and "foo" are the same variable.
 */
using System;
using System.Collections.Generic;
using Privobex.ExecutionEngine;
using Privobex.ExecutionEngine.Executer;

namespace Privobex.Otter.Tools.Romp.RompExecutionEngine
{
    internal sealed class RompSessionVariable : IRuntimeVariable
    {
        private static Dictionary<string, RompSessionVariable> variables = new Dictionary<string, RompSessionVariable>(StringComparer.OrdinalIgnoreCase);
        private RuntimeValue value;

        public RompSessionVariable(RuntimeVariableName name, RuntimeValue value)
        {
            if (name == null)
                throw new ArgumentNullException(nameof(name));

            // SetSessionVariable passes a scalar name with a string value, which satisfies this
            // type check.
            if (name.Type != value.ValueType)
                throw new ArgumentException("Invalid variable value type.");

            this.Name = name;
            this.value = value;
        }

        public RuntimeVariableName Name { get; }
        public RuntimeValue GetValue() => this.value;

        public static void SetSessionVariable(string name, string value)
        {
            variables[name] = new RompSessionVariable(new RuntimeVariableName(name, RuntimeValueType.Scalar), value);
        }
        /// <summary>
        /// Returns a session variable or null.
        /// </summary>
        public static RompSessionVariable GetSessionVariable(RuntimeVariableName name)
        {
            // Only the name string is used for the lookup.
            return variables.GetValueOrDefault(name.Name);
        }
    }
}
