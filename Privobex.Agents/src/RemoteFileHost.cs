/*
 * Keeps files open on this machine for remote callers, each one stored under a new GUID in a
 * static concurrent map. A caller opens a file with OpenFile to get its id and starting length,
 * then reads, writes or resizes it by that id. Once CloseFile disposes the file and removes its
 * entry, the id is no longer valid.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Privobex.Agents
{
    internal static class RemoteFileHost
    {
        private static ConcurrentDictionary<Guid, OpenHostedFile> openFiles = new ConcurrentDictionary<Guid, OpenHostedFile>();

        public static Tuple<Guid, long> OpenFile(string fileName, FileMode fileMode, FileAccess fileAccess, FileShare fileShare)
        {
            var file = OpenHostedFile.Open(fileName, fileMode, fileAccess, fileShare);
            var id = Guid.NewGuid();
            openFiles.TryAdd(id, file);

            return Tuple.Create(id, file.Length);
        }

        public static void CloseFile(Guid id)
        {
            OpenHostedFile file;
            if (openFiles.TryRemove(id, out file))
            {
                file.Dispose();
            }
        }

        public static Task<byte[]> ReadFileAsync(Guid id, long offset, int length)
        {
            // Indexing the map throws KeyNotFoundException for an id that was never opened or is
            // already closed; the write and resize calls below behave the same way.
            return openFiles[id].ReadAsync(offset, length);
        }

        public static Task WriteFileAsync(Guid id, long offset, ArraySegment<byte> data)
        {
            return openFiles[id].WriteAsync(offset, data.Array, data.Offset, data.Count);
        }

        public static void SetFileLength(Guid id, long length)
        {
            var file = openFiles[id];
            file.SetLength(length);
        }
    }
}
