// Stands in for the maker's support library: file helpers over System.IO.
using System;
using System.IO;

namespace Privobex.IO
{
    public static partial class FileEx
    {
        public static FileStream Open(string path, FileMode mode, FileAccess access, FileShare share, FileOptions options = FileOptions.None)
        {
            return new FileStream(path, mode, access, share, 4096, options);
        }
        public static bool Exists(string path) => File.Exists(path);
        public static void Copy(string sourceFileName, string destFileName, bool overwrite) => File.Copy(sourceFileName, destFileName, overwrite);
        public static void Move(string sourceFileName, string destFileName, bool overwrite)
        {
            if (overwrite && File.Exists(destFileName))
                File.Delete(destFileName);
            File.Move(sourceFileName, destFileName);
        }
        public static void Delete(string path)
        {
            if (!File.Exists(path))
                return;
            var attributes = File.GetAttributes(path);
            if ((attributes & FileAttributes.ReadOnly) != 0)
                File.SetAttributes(path, attributes & ~FileAttributes.ReadOnly);
            File.Delete(path);
        }
        public static FileAttributes GetAttributes(string path) => File.GetAttributes(path);
        public static void SetAttributes(string path, FileAttributes attributes) => File.SetAttributes(path, attributes);
        public static void SetLastWriteTime(string path, DateTime lastWriteTime) => File.SetLastWriteTime(path, lastWriteTime);
        public static SlimFileInfo GetInfo(string path)
        {
            var info = new FileInfo(path);
            if (!info.Exists)
                throw new FileNotFoundException("File not found: " + path, path);
            return new SlimFileInfo(info);
        }
    }
}
