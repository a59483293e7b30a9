/*
 * Marks a property, at most once and inherited by overrides, with a label, help text and edit mode
 * describing how an editor field for it is shown.
 */
using System;
using Privobex.Otter.Web.Controls.Extensions;

namespace Privobex.Otter.Extensions
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public sealed class EditorFieldAttribute : Attribute
    {
        public EditorFieldAttribute()
        {
            // Applies when a usage of the attribute sets no EditMode named argument.
            this.EditMode = FieldEditMode.Singleline;
        }

        public string Label
        {
            get;
            set;
        }
        public string HelpText
        {
            get;
            set;
        }
        public FieldEditMode EditMode
        {
            get;
            set;
        }
    }
}
