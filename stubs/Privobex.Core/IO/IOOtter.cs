// Stands in for the maker's support library: the path, directory and stream helpers that the SDK calls.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Privobex.IO
{
    public static partial class PathEx
    {
        /// <summary>Resolves "." and ".." parts and repeated separators, keeping the path's own separator.</summary>
        public static string MakeCanonical(string path)
        {
            if (string.IsNullOrEmpty(path))
                return path;

            char separator = path.IndexOf('\\') >= 0 && path.IndexOf('/') < 0 && !path.StartsWith("/") ? '\\' : '/';
            var parts = new List<string>();
            foreach (var part in path.Split(Separators))
            {
                if (part == "." || (part.Length == 0 && parts.Count > 0))
                    continue;
                bool isRoot = parts.Count == 1 && (parts[0].Length == 0 || parts[0].EndsWith(":"));
                if (part == ".." && parts.Count > 0 && !isRoot && parts[parts.Count - 1] != "..")
                    parts.RemoveAt(parts.Count - 1);
                else
                    parts.Add(part);
            }

            var result = string.Join(separator.ToString(), parts);
            return result.Length == 0 ? separator.ToString() : result;
        }
    }

    public static partial class DirectoryEx
    {
        public static IEnumerable<SlimDirectoryInfo> EnumerateDirectories(string path) => new DirectoryInfo(path).EnumerateDirectories().Select(d => new SlimDirectoryInfo(d));
        public static IEnumerable<SlimFileInfo> EnumerateFiles(string path) => new DirectoryInfo(path).EnumerateFiles().Select(f => new SlimFileInfo(f));
    }

    /// <summary>An in-memory stream.</summary>
    public sealed class SlimMemoryStream : MemoryStream
    {
    }
}
