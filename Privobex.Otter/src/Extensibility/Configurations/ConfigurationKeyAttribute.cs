using System;

namespace Privobex.Otter.Extensibility.Configurations
{
    /// <summary>
    /// Marks a property as a member of the key by which the configuration is saved and retrieved.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
    public sealed class ConfigurationKeyAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationKeyAttribute"/> class.
        /// </summary>
        public ConfigurationKeyAttribute()
        {
        }
    }
}
