/*
 * Attaches any number of notes to a class, each a text with optional heading; derived classes
 * inherit them.
 */
using System;

namespace Privobex.Documentation
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class NoteAttribute : Attribute
    {
        public NoteAttribute(string text)
        {
            this.Text = text;
        }

        public string Text {get;}
        public string Heading { get; set; }
    }
}
