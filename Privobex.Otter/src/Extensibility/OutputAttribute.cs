/*
 * Marker attribute with no data, allowed once per property and inherited.
 */
using System;

namespace Privobex.Otter.Extensibility
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class OutputAttribute : Attribute
    {
    }
}
