/*
 * Reflection helpers that read attributes and walk type hierarchies. The display-name, description
 * and tag readers all go through GetCustomAttributes, which asks for inherited attributes. Other
 * helpers find the type arguments an ancestor was built with and pick a method overload by
 * argument types, where a null argument type stands for a null value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Privobex.Documentation;

namespace Privobex.Otter
{
    public static class Util
    {
        public static class Reflection
        {
            public static string GetDisplayName(ICustomAttributeProvider type)
            {
                return GetCustomAttribute<DisplayNameAttribute>(type)?.DisplayName;
            }
            public static string GetDescription(ICustomAttributeProvider type)
            {
                return GetCustomAttribute<DescriptionAttribute>(type)?.Description;
            }
            public static IEnumerable<string> GetTags(ICustomAttributeProvider type)
            {
                return GetCustomAttributes<TagAttribute>(type).Select(t => t.Tag);
            }

            /// <summary>
            /// For class Foo : List&lt;int&gt;, asking for List&lt;&gt; yields [int]; with no match
            /// the result is an empty array.
            /// </summary>
            public static Type[] GetGenericArgumentsFromAncestor(Type type, Type genericTypeDefinition)
            {
                if (type == null)
                    throw new ArgumentNullException(nameof(type));
                if (genericTypeDefinition == null)
                    throw new ArgumentNullException(nameof(genericTypeDefinition));
                if (!genericTypeDefinition.IsGenericTypeDefinition)
                    throw new ArgumentException("Not a generic type definition.", nameof(genericTypeDefinition));

                // Interfaces are not on the BaseType chain, so implemented interfaces are
                // searched; if several constructions match, the first GetInterfaces returns wins.
                if (genericTypeDefinition.IsInterface)
                    return type.GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == genericTypeDefinition).Select(i => i.GetGenericArguments()).FirstOrDefault() ?? Type.EmptyTypes;

                // Checks type itself before each base class, so the nearest match wins.
                while (type != null)
                {
                    if (type.IsGenericType && type.GetGenericTypeDefinition() == genericTypeDefinition)
                        return type.GetGenericArguments();

                    type = type.BaseType;
                }

                return Type.EmptyTypes;
            }
            public static T GetCustomAttribute<T>(ICustomAttributeProvider member)
                where T : Attribute
            {
                if (member == null)
                    throw new ArgumentNullException(nameof(member));

                // With several matches, whichever the provider returns first is taken; null if
                // none.
                return GetCustomAttributes<T>(member).FirstOrDefault();
            }
            public static IEnumerable<T> GetCustomAttributes<T>(ICustomAttributeProvider member)
                where T : Attribute
            {
                if (member == null)
                    throw new ArgumentNullException(nameof(member));

                return member.GetCustomAttributes(typeof(T), true).Cast<T>();
            }

            /// <summary>
            /// Yields type, then each base class up to Object. As an iterator, its null check runs
            /// only when enumeration starts.
            /// </summary>
            public static IEnumerable<Type> GetBaseTypes(Type type)
            {
                if (type == null)
                    throw new ArgumentNullException(nameof(type));

                var currentType = type;
                while (currentType != null)
                {
                    yield return currentType;
                    currentType = currentType.BaseType;
                }
            }

            /// <summary>
            /// Returns the first method of any visibility, instance or static, whose name and
            /// parameter count match and whose parameters accept each argument type; null if none.
            /// </summary>
            public static MethodInfo GetMethodWithSignature(Type type, string methodName, IEnumerable<Type> argTypes)
            {
                if (type == null)
                    throw new ArgumentNullException(nameof(type));

                if (string.IsNullOrEmpty(methodName))
                    throw new ArgumentNullException(nameof(methodName));

                if (argTypes == null)
                    throw new ArgumentNullException(nameof(argTypes));

                var argumentTypes = argTypes.ToList();
                Func<ParameterInfo[], bool> areParamsCompatible = parameters =>
                {
                    for (int i = 0; i < argumentTypes.Count; i++)
                    {
                        if (argumentTypes[i] != null)
                        {
                            // A known type must be assignable: string fits an object parameter,
                            // object does not fit string.
                            if (!parameters[i].ParameterType.IsAssignableFrom(argumentTypes[i]))
                                return false;
                        }
                        else
                        {
                            // A null argument fits reference or Nullable<T> parameters: int?
                            // accepts it, int does not.
                            if (parameters[i].ParameterType.IsValueType && Nullable.GetUnderlyingType(parameters[i].ParameterType) == null)
                                return false;
                        }
                    }

                    return true;
                };

                // For a string argument both (object) and (string) overloads match; the first in
                // GetMethods order is returned, not the most specific.
                return type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(m => m.Name == methodName)
                    .Select(m => new { Method = m, Params = m.GetParameters() })
                    .Where(m => m.Params.Length == argumentTypes.Count && areParamsCompatible(m.Params))
                    .Select(m => m.Method)
                    .FirstOrDefault();
            }
        }
    }
}
