// Stands in for the maker's support library: shared library-wide values.
using System.Text;

namespace Privobex
{
    public static partial class PrivobexLib
    {
        /// <summary>UTF-8 without a byte order mark.</summary>
        public static UTF8Encoding UTF8Encoding { get; } = new UTF8Encoding(false);
    }
}
