/*
 * Attaches one or more alias strings to a class or property; the aliases are not inherited by
 * derived types.
 */
using System;

namespace Privobex.Otter.Extensibility
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
    public sealed class ScriptAliasAttribute : Attribute
    {
        public ScriptAliasAttribute(string alias)
        {
            this.Alias = alias;
        }

        public string Alias { get; }
    }
}
