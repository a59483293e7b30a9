using System;

namespace Privobex.Otter.Extensibility.Configurations
{
    /// <summary>
    /// Represents the basic difference between two objects.
    /// </summary>
    /// <remarks>
    /// This type is used to report configuration drift.
    /// </remarks>
    [Serializable]
    public sealed class Difference
    {
        /// <summary>
        /// Initializes a new instance of the Difference class.
        /// </summary>
        /// <param name="name">Name of the property that is different.</param>
        /// <param name="templateValue">Value of the property in the configuration template.</param>
        /// <param name="objectValue">Value of the property in the instance.</param>
        public Difference(string name, object templateValue, object objectValue)
        {
            if (name == null) throw new ArgumentNullException(nameof(name));

            this.Name = name;
            this.TemplateValue = templateValue;
            this.ActualValue = objectValue;
        }

        /// <summary>
        /// Gets the name of the property.
        /// </summary>
        public string Name { get; }
        /// <summary>
        /// Gets the value of the property in the configuration template.
        /// </summary>
        public object TemplateValue { get; }
        /// <summary>
        /// Gets the value of the property in the instance.
        /// </summary>
        public object ActualValue { get; }
    }
}
