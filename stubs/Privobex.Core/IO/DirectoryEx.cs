// Stands in for the maker's support library: directory helpers over System.IO.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Privobex.IO
{
    public static partial class DirectoryEx
    {
        public static bool Exists(string path) => Directory.Exists(path);
        public static void Create(string path) => Directory.CreateDirectory(path);
        public static void Move(string sourceDirName, string destDirName) => Directory.Move(sourceDirName, destDirName);
        public static void Delete(string path)
        {
            if (Directory.Exists(path))
            {
                Clear(path);
                Directory.Delete(path, true);
            }
        }
        /// <summary>Deletes everything inside the directory, read-only files included, and keeps the directory.</summary>
        public static void Clear(string path)
        {
            if (!Directory.Exists(path))
                return;

            foreach (var file in Directory.EnumerateFiles(path))
                FileEx.Delete(file);
            foreach (var dir in Directory.EnumerateDirectories(path))
                Delete(dir);
        }
        public static SlimDirectoryInfo GetInfo(string path)
        {
            var info = new DirectoryInfo(path);
            if (!info.Exists)
                throw new DirectoryNotFoundException("Directory not found: " + path);
            return new SlimDirectoryInfo(info);
        }
        /// <summary>Lists the files and directories under path whose path relative to it matches the mask.</summary>
        public static IList<SlimFileSystemInfo> GetFileSystemInfos(string path, MaskingContext mask)
        {
            var root = new DirectoryInfo(path);
            var rootLength = root.FullName.TrimEnd(Path.DirectorySeparatorChar).Length + 1;
            return root.EnumerateFileSystemInfos("*", SearchOption.AllDirectories)
                .Where(i => mask == null || mask.IsMatch(i.FullName.Substring(rootLength)))
                .Select(i => i is FileInfo f ? (SlimFileSystemInfo)new SlimFileInfo(f) : new SlimDirectoryInfo((DirectoryInfo)i))
                .ToList();
        }
    }
}
