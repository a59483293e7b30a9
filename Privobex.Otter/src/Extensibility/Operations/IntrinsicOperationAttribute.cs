using System;

namespace Privobex.Otter.Extensibility.Operations
{
    /// <summary>
    /// Denotes that this operation is an intrinsic operation provided by Otter itself.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class IntrinsicOperationAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IntrinsicOperationAttribute"/> class.
        /// </summary>
        public IntrinsicOperationAttribute()
        { 
        }
    }
}
