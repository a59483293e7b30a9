// Stands in for the maker's support library: path helpers that accept both '\' and '/' as separators, so
// that paths written for Windows and for Unix can be joined and split on either system.
using System;
using System.IO;

namespace Privobex.IO
{
    public static partial class PathEx
    {
        private static readonly char[] Separators = { '\\', '/' };

        public static string Combine(string path1, string path2)
        {
            if (string.IsNullOrEmpty(path1))
                return path2 ?? string.Empty;
            if (string.IsNullOrEmpty(path2))
                return path1;
            if (IsRooted(path2))
                return path2;

            char separator = path1.IndexOf('\\') >= 0 && path1.IndexOf('/') < 0 && !path1.StartsWith("/") ? '\\' : Path.DirectorySeparatorChar;
            return path1.TrimEnd(Separators) + separator + path2.TrimStart(Separators);
        }

        public static string GetDirectoryName(string path)
        {
            if (string.IsNullOrEmpty(path))
                return null;

            var trimmed = path.TrimEnd(Separators);
            int index = trimmed.LastIndexOfAny(Separators);
            if (index < 0)
                return null;
            if (index == 0)
                return trimmed.Substring(0, 1);

            return trimmed.Substring(0, index);
        }

        private static bool IsRooted(string path)
        {
            return path.Length > 0 && Array.IndexOf(Separators, path[0]) >= 0
                || path.Length > 1 && path[1] == ':' && char.IsLetter(path[0]);
        }
    }
}
