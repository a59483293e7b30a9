/*
 * Marks a property as a function parameter at a given position; the parameter is required unless
 * Optional is set.
 */
using System;

namespace Privobex.Otter.Extensibility.VariableFunctions
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class VariableFunctionParameterAttribute : Attribute
    {
        public VariableFunctionParameterAttribute(int index)
        {
            this.Index = index;
        }

        public int Index { get; }
        public bool Optional { get; set; } = false;
    }
}
