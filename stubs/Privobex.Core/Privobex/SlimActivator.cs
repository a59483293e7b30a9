// Stands in for the maker's support library: creates an instance through its parameterless constructor, public or not.
using System;

namespace Privobex
{
    public static partial class SlimActivator
    {
        public static object CreateInstance(Type type)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));

            return Activator.CreateInstance(type, true);
        }
    }
}
