/*
 * Attaches any number of tag strings to a class; GetTags reads them, inherited ones included.
 */
using System;

namespace Privobex.Documentation
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class TagAttribute : Attribute
    {
        public TagAttribute(string tag)
        {
            this.Tag = tag;
        }

        public string Tag {get;}
    }
}
