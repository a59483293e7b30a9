/*
 * Names an editor for a class or property, either as a Type or as a type name resolved later.
 */
using System;

namespace Privobex.Otter.Web.Controls.Extensions
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    public class CustomEditorAttribute : Attribute
    {
        private Type type;
        private string typeName;

        public CustomEditorAttribute(Type editorType)
        {
            this.type = editorType;
        }
        public CustomEditorAttribute(string editorTypeName)
        {
            this.typeName = editorTypeName;
        }

        /// <summary>
        /// The name resolves on first access and is cached; a failed lookup stays null and is
        /// retried next time.
        /// </summary>
        public Type EditorType => this.type ?? (this.type = Type.GetType(this.typeName));
    }
}
