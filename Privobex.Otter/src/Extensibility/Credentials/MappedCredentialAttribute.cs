/*
 * Attribute that can be applied at most once per property and is inherited by overriding
 * properties. It records one property name string.
 */
using System;

namespace Privobex.Otter.Extensibility.Credentials
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class MappedCredentialAttribute : Attribute
    {
        public MappedCredentialAttribute(string propertyName)
        {
            this.PropertyName = propertyName;
        }

        public string PropertyName { get; }
    }
}
