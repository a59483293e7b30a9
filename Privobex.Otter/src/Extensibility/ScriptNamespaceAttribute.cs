/*
 * Names the script namespace for a class or a whole assembly and resolves which namespace applies
 * to a given type. A class-level attribute wins over the assembly-level one, and when neither is
 * present the assembly's simple name is used. PreferUnqualified lets callers ask for null instead
 * of the namespace.
 */
using System;
using System.Reflection;

namespace Privobex.Otter.Extensibility
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, Inherited = false, AllowMultiple = false)]
    public sealed class ScriptNamespaceAttribute : Attribute
    {
        public ScriptNamespaceAttribute(string namespaceName)
        {
            this.Namespace = namespaceName;
        }

        public string Namespace { get; }
        public bool PreferUnqualified { get; set; }

        public static string GetScriptNamespace(Type type)
        {
            return GetScriptNamespace(type, false);
        }
        public static string GetScriptNamespace(Type type, bool returnNullIfPreferUnqualified)
        {
            var attr = type.GetCustomAttribute<ScriptNamespaceAttribute>() ?? type.Assembly.GetCustomAttribute<ScriptNamespaceAttribute>();
            // With no attribute anywhere, PreferUnqualified cannot apply, so even the
            // null-preferring overload returns the assembly name.
            if (attr == null)
                return type.Assembly.GetName().Name;
            else if (returnNullIfPreferUnqualified && attr.PreferUnqualified)
                return null;
            else
                return attr.Namespace;
        }
    }
}
