using System;

namespace Privobex.Documentation
{
    /// <summary>
    /// Indicates a reference topic...
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
    public sealed class SeeAlsoAttribute : Attribute
    {
        /// <summary>
        /// Several may be applied to one class or property, each naming a separate referenced type.
        /// </summary>
        public SeeAlsoAttribute(Type type)
        {
            this.Type = type;
        }

        public Type Type {get;}

        /// <summary>
        /// Gets or sets comments...
        /// </summary>
        public string Comments { get; set; }
    }
}
