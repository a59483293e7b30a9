// Stands in for the maker's support library: UndisclosedAttribute marks types kept out of public documentation.
using System;

namespace Privobex
{
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class UndisclosedAttribute : Attribute
    {
    }
}
