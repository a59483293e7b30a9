/*
 * Describes one machine's file system as a set of asynchronous operations: building paths,
 * querying existence and metadata, copying, moving and deleting, creating and extracting zip
 * files, and opening a file as a stream. The separator and newline are exposed as properties, so
 * code that works through the interface can shape paths and text for whatever machine stands
 * behind it rather than for the local one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Privobex.IO;

namespace Privobex.Agents
{
    /// <summary>
    /// File operations on a machine, this one or an agent's; the synchronous forms and the text and byte
    /// helpers are extension methods in <see cref="FileOperationsExecuter"/>.
    /// </summary>
    public interface IFileOperationsExecuter
    {
        /// <summary>
        /// Belongs to the machine behind the executer, which may use a different separator from the
        /// process that calls it.
        /// </summary>
        char DirectorySeparator { get; }
        string NewLine { get; }

        string CombinePath(string path1, string path2);
        Task<string> GetBaseWorkingDirectoryAsync();
        Task ClearDirectoryAsync(string path);
        Task CopyFileAsync(string sourcePath, string targetPath, bool overwrite);
        Task CreateDirectoryAsync(string path);
        Task<bool> DirectoryExistsAsync(string path);
        Task<bool> FileExistsAsync(string path);
        Task<FileAttributes> GetAttributesAsync(string path);
        Task<SlimDirectoryInfo> GetDirectoryInfoAsync(string path);
        Task<SlimFileInfo> GetFileInfoAsync(string path);
        Task<IList<SlimFileSystemInfo>> GetFileSystemInfosAsync(string path, MaskingContext mask);
        Task MoveDirectoryAsync(string sourceDirName, string destDirName);
        Task MoveFileAsync(string sourceFileName, string targetFileName, bool overwrite);
        Task SetAttributesAsync(string path, FileAttributes fileAttributes);
        Task SetLastWriteTimeAsync(string path, DateTime lastModified);
        Task CreateZipFileAsync(string sourcePath, string targetFileName);
        Task ExtractZipFileAsync(string sourceFileName, string targetPath, bool overwrite);
        /// <summary>
        /// Takes a source folder and a target folder, each with its own name array, passed side by
        /// side. A single overwrite flag and a single createDirectory flag cover the whole batch.
        /// </summary>
        Task FileCopyBatchAsync(string sourceDirName, string[] sourceFileNames, string destDirName, string[] destFileNames, bool overwrite, bool createDirectory);
        Task<Stream> OpenFileAsync(string path, FileMode fileMode, FileAccess fileAccess);
        Task DeleteDirectoriesAsync(string[] directoryNames);
        Task DeleteFilesAsync(string[] fileNames);
    }
}
