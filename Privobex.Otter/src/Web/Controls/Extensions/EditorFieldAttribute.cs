using System;

namespace Privobex.Otter.Web.Controls.Extensions
{
    /// <summary>
    /// Provides metadata for property editors.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public sealed class EditorFieldAttribute : Attribute
    {
        /// <summary>
        /// Edit mode defaults to Singleline unless set in the attribute usage.
        /// </summary>
        public EditorFieldAttribute(string label)
        {
            this.Label = label;
            this.EditMode = FieldEditMode.Singleline;
        }

        /// <summary>
        /// Gets the property label.
        /// </summary>
        public string Label { get; private set; }
        /// <summary>
        /// Gets or sets the help text.
        /// </summary>
        public string HelpText { get; set; }
        /// <summary>
        /// Selects how the editor renders the value; see FieldEditMode.
        /// </summary>
        public FieldEditMode EditMode { get; set; }
    }
}
