/*
 * Attaches one example text to a class; derived classes inherit it.
 */
using System;

namespace Privobex.Documentation
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class ExampleAttribute : Attribute
    {
        public ExampleAttribute(string text)
        {
            this.Text = text;
        }

        public string Text {get;}
    }
}
