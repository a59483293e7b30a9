/*
 * Marks a property as required; the attribute carries no data beyond its presence.
 */
using System;

namespace Privobex.Documentation
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class RequiredAttribute : Attribute
    {
        public RequiredAttribute()
        {
        }
    }
}
