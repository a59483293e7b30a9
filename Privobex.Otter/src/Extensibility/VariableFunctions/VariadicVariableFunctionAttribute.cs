/*
 * Placed on a function class to name, as a string, the property that receives variadic arguments;
 * inherited by subclasses.
 */
using System;

namespace Privobex.Otter.Extensibility.VariableFunctions
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class VariadicVariableFunctionAttribute : Attribute
    {
        public VariadicVariableFunctionAttribute(string variadicPropertyName)
        {
            this.VariadicPropertyName = variadicPropertyName;
        }

        public string VariadicPropertyName { get; }
    }
}
