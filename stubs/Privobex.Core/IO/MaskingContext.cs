// Stands in for the maker's support library: include and exclude masks over paths relative to a directory.
// '*' and '?' match within one path segment, '**' matches across segments; no include mask means "*".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Privobex.IO
{
    [Serializable]
    public sealed partial class MaskingContext
    {
        public MaskingContext(IEnumerable<string> includeMasks, IEnumerable<string> excludeMasks)
        {
            this.IncludeMasks = includeMasks?.ToArray() ?? new string[0];
            this.ExcludeMasks = excludeMasks?.ToArray() ?? new string[0];
        }

        public IReadOnlyList<string> IncludeMasks { get; }
        public IReadOnlyList<string> ExcludeMasks { get; }

        /// <summary>True if the relative path matches an include mask and no exclude mask.</summary>
        public bool IsMatch(string relativePath)
        {
            var path = relativePath.Replace('\\', '/');
            var includes = this.IncludeMasks.Count > 0 ? this.IncludeMasks : new[] { "*" };
            return includes.Any(m => ToRegex(m).IsMatch(path)) && !this.ExcludeMasks.Any(m => ToRegex(m).IsMatch(path));
        }

        private static Regex ToRegex(string mask)
        {
            var pattern = Regex.Escape(mask.Replace('\\', '/'))
                .Replace(@"\*\*/", "(.*/)?")
                .Replace(@"\*\*", ".*")
                .Replace(@"\*", "[^/]*")
                .Replace(@"\?", "[^/]");
            return new Regex("^" + pattern + "$", RegexOptions.IgnoreCase);
        }
    }
}
