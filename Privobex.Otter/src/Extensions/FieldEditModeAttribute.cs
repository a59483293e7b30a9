/*
 * Marks a property with a FieldEditMode value, read back through EditMode; it is allowed once per
 * property and is marked as inherited.
 */
using System;
using Privobex.Otter.Web.Controls.Extensions;

namespace Privobex.Otter.Extensions
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public sealed class FieldEditModeAttribute : Attribute
    {
        public FieldEditModeAttribute(FieldEditMode fieldEditMode)
        {
            this.EditMode = fieldEditMode;
        }

        public FieldEditMode EditMode { get; }
    }
}
