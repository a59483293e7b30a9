using System;

namespace Privobex.Otter.Extensibility.Configurations
{
    /// <summary>
    /// Excludes a property from the configuration drift comparison.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
    public sealed class IgnoreConfigurationDriftAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IgnoreConfigurationDriftAttribute"/> class.
        /// </summary>
        public IgnoreConfigurationDriftAttribute()
        {
        }
    }
}
