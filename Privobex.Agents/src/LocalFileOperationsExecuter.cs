/*
 * Carries out file operations directly on the machine where it runs, passing the work to the
 * FileEx, DirectoryEx and PathEx helpers and to System.IO.Compression. Each Async member runs its
 * synchronous counterpart on the calling thread and returns a task that is already complete. An
 * exception is therefore thrown at the call instead of being stored in the task. The static
 * FileCopyBatch, ExtractZipFile and CreateZipFile hold the non-trivial logic, and the remote
 * executer's private wrappers call them as well. A subclass only has to supply the base working
 * directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using Privobex.IO;

namespace Privobex.Agents
{
    /// <summary>
    /// Provides a baseline implementation of the <see cref="IFileOperationsExecuter"/> interface
    /// that performs operations on the local file system.
    /// </summary>
    [Serializable]
    [Undisclosed]
    public abstract class LocalFileOperationsExecuter : IFileOperationsExecuter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LocalFileOperationsExecuter"/> class.
        /// </summary>
        protected LocalFileOperationsExecuter()
        {
        }

        /// <summary>
        /// Gets the directory separator character on the current operating system.
        /// </summary>
        public char DirectorySeparator => Path.DirectorySeparatorChar;
        /// <summary>
        /// Gets a new line string on the current operating system.
        /// </summary>
        public string NewLine => System.Environment.NewLine;
        /// <summary>
        /// Returns the base working directory that relative input paths are assumed to be relative to.
        /// </summary>
        /// <returns>Base working directory.</returns>
        public abstract string GetBaseWorkingDirectory();
        /// <summary>
        /// Combines the specified paths.
        /// </summary>
        /// <param name="path1">The first path.</param>
        /// <param name="path2">The second path.</param>
        /// <returns>The combined path.</returns>
        public string CombinePath(string path1, string path2)
        {
            // Paths are joined by PathEx, the same helper the remote executer uses, so both
            // executers build paths the same way.
            return PathEx.Combine(path1, path2);
        }

        /// <summary>
        /// Copies the specified file.
        /// </summary>
        /// <param name="sourcePath">Source file path.</param>
        /// <param name="targetPath">Target file path.</param>
        /// <param name="overwrite">Overwrites the target file iff true.</param>
        public void CopyFile(string sourcePath, string targetPath, bool overwrite)
        {
            // The overwrite flag is passed through unchanged; read-only targets get no special
            // handling here, unlike in FileCopyBatch.
            FileEx.Copy(sourcePath, targetPath, overwrite);
        }

        /// <summary>
        /// Gets information about the target directory.
        /// </summary>
        /// <param name="path">Target directory path.</param>
        /// <returns>File system information.</returns>
        public SlimDirectoryInfo GetDirectoryInfo(string path)
        {
            return DirectoryEx.GetInfo(path);
        }

        /// <summary>
        /// Retrieves an array of <see cref="SlimFileSystemInfo"/> objects that represent all of the files and subdirectories in a directory.
        /// </summary>
        /// <param name="path">Target directory path.</param>
        /// <param name="mask">File name mask.</param>
        /// <returns>Array of file system information objects.</returns>
        public IList<SlimFileSystemInfo> GetFileSystemInfos(string path, MaskingContext mask)
        {
            return DirectoryEx.GetFileSystemInfos(path, mask);
        }
        /// <summary>
        /// Gets information about the target file.
        /// </summary>
        /// <param name="path">Target file path.</param>
        /// <returns>File system information.</returns>
        public SlimFileInfo GetFileInfo(string path)
        {
            return FileEx.GetInfo(path);
        }
        /// <summary>
        /// Creates a directory and its parent directories if necessary.
        /// </summary>
        /// <param name="path">The target directory path.</param>
        public void CreateDirectory(string path)
        {
            DirectoryEx.Create(path);
        }
        /// <summary>
        /// Deletes the specified files.
        /// </summary>
        /// <param name="fileNames">Files to delete.</param>
        public void DeleteFiles(string[] fileNames)
        {
            // Files are deleted in array order. If one delete throws, the loop stops there and the
            // remaining names are never tried.
            foreach (var fileName in fileNames)
                FileEx.Delete(fileName);
        }
        /// <summary>
        /// Deletes the contents of the specified directory.
        /// </summary>
        /// <param name="path">Path of directory to clear.</param>
        public void ClearDirectory(string path)
        {
            DirectoryEx.Clear(path);
        }
        /// <summary>
        /// Deletes the specified directories.
        /// </summary>
        /// <param name="directoryNames">Names of directories to delete.</param>
        public void DeleteDirectories(string[] directoryNames)
        {
            // Same order and stopping rule as DeleteFiles: the first failure leaves all later
            // directories in place.
            foreach (var name in directoryNames)
                DirectoryEx.Delete(name);
        }
        /// <summary>
        /// Copies each specified file.
        /// </summary>
        /// <param name="sourceDirName">Source directory path.</param>
        /// <param name="sourceFileNames">Relative paths of files in source directory to copy.</param>
        /// <param name="destDirName">Target directory path.</param>
        /// <param name="destFileNames">Relative paths of file in target directory to create.</param>
        /// <param name="overwrite">Overwrites existing files iff true.</param>
        /// <param name="createDirectory">Creates target directory iff true.</param>
        public static void FileCopyBatch(string sourceDirName, string[] sourceFileNames, string destDirName, string[] destFileNames, bool overwrite, bool createDirectory)
        {
            // Both directory names must be non-empty and both name arrays non-null. An empty
            // directory string also raises ArgumentNullException.
            if (string.IsNullOrEmpty(sourceDirName))
                throw new ArgumentNullException(nameof(sourceDirName));
            if (sourceFileNames == null)
                throw new ArgumentNullException(nameof(sourceFileNames));
            if (string.IsNullOrEmpty(destDirName))
                throw new ArgumentNullException(nameof(destDirName));
            if (destFileNames == null)
                throw new ArgumentNullException(nameof(destFileNames));
            // Names pair up by index, so sourceFileNames[i] is copied to destFileNames[i]. Arrays
            // of different lengths are rejected before any file is touched, and two empty arrays
            // copy nothing.
            if (sourceFileNames.Length != destFileNames.Length)
                throw new ArgumentException("Source and destination file name arrays must be the same length.");

            // The destination root is created first, so the loop below only has to create
            // subfolders that the relative names bring in.
            if (createDirectory)
                DirectoryEx.Create(destDirName);

            for (int i = 0; i < sourceFileNames.Length; i++)
            {
                // Each name is resolved against its own directory; for example, source C:\a with
                // name x\b.txt and destination D:\c with name y.txt copies C:\a\x\b.txt to
                // D:\c\y.txt.
                string sourceFilePath = PathEx.Combine(sourceDirName, sourceFileNames[i]);
                string targetFilePath = PathEx.Combine(destDirName, destFileNames[i]);

                // Only when an existing target is being overwritten: the read-only bit is cleared
                // first so the copy can replace the file. All other attributes are kept by masking
                // out that single flag.
                if (FileEx.Exists(targetFilePath) && overwrite)
                {
                    var info = FileEx.GetInfo(targetFilePath);

                    // make sure the file isn't readonly
                    if ((info.Attributes & FileAttributes.ReadOnly) != 0)
                        FileEx.SetAttributes(targetFilePath, info.Attributes & (~FileAttributes.ReadOnly));
                }

                // Relative destination names may contain subfolders, so each target's own parent
                // directory is created when the createDirectory flag is set.
                if (createDirectory)
                {
                    var directoryPath = PathEx.GetDirectoryName(targetFilePath);
                    if (!string.IsNullOrEmpty(directoryPath))
                    {
                        DirectoryEx.Create(directoryPath);
                    }
                }

                // If any copy throws, the batch stops; files already copied stay in place and
                // later pairs are skipped.
                FileEx.Copy(sourceFilePath, targetFilePath, overwrite);
            }
        }
        /// <summary>
        /// Moves the specified directory and its contents to a new path.
        /// </summary>
        /// <param name="sourceDirName">Path of directory to move.</param>
        /// <param name="destDirName">Path of new directory.</param>
        public void MoveDirectory(string sourceDirName, string destDirName)
        {
            DirectoryEx.Move(sourceDirName, destDirName);
        }
        /// <summary>
        /// Moves the specified file to a new path, providing the option to specify a new file name.
        /// </summary>
        /// <param name="sourceFileName">Path of file to move.</param>
        /// <param name="targetFileName">Path of new file.</param>
        /// <param name="overwrite">If true, any existing files are overwritten.</param>
        public void MoveFile(string sourceFileName, string targetFileName, bool overwrite)
        {
            FileEx.Move(sourceFileName, targetFileName, overwrite);
        }
        /// <summary>
        /// Determines whether the specified file exists.
        /// </summary>
        /// <param name="path">Path to check for existence.</param>
        /// <returns>True if the file exists; false if it does not exist or an error occurs when trying to determine if the specified file exists.</returns>
        public bool FileExists(string path)
        {
            return FileEx.Exists(path);
        }
        /// <summary>
        /// Determines whether the specified directory exists.
        /// </summary>
        /// <param name="path">Path to check for existence.</param>
        /// <returns>True if the file exists; false if it does not exist or an error occurs when trying to determine if the specified file exists.</returns>
        public bool DirectoryExists(string path)
        {
            return DirectoryEx.Exists(path);
        }
        /// <summary>
        /// Opens a file on the target machine.
        /// </summary>
        /// <param name="fileName">Name of file to open.</param>
        /// <param name="mode">File-stream mode.</param>
        /// <param name="access">Access type.</param>
        /// <returns>Opened file stream.</returns>
        public Stream OpenFile(string fileName, FileMode mode, FileAccess access)
        {
            // FileShare.Read lets other readers open the file while this stream is open but blocks
            // writers. Callers own the returned stream and must dispose it.
            return FileEx.Open(fileName, mode, access, FileShare.Read);
        }
        /// <summary>
        /// Sets the attributes of the specified file.
        /// </summary>
        /// <param name="path">Path of file.</param>
        /// <param name="fileAttributes">Attributes to set.</param>
        public void SetAttributes(string path, FileAttributes fileAttributes)
        {
            FileEx.SetAttributes(path, fileAttributes);
        }
        /// <summary>
        /// Gets the attributes of the specified file.
        /// </summary>
        /// <param name="path">Path of file.</param>
        /// <returns>File attributes.</returns>
        public FileAttributes GetAttributes(string path)
        {
            return FileEx.GetAttributes(path);
        }
        /// <summary>
        /// Sets the last write time of the specified file or directory to the given date.
        /// </summary>
        /// <param name="path">Path of file or directory.</param>
        /// <param name="lastModified">Date to set as last write time.</param>
        public void SetLastWriteTime(string path, DateTime lastModified)
        {
            FileEx.SetLastWriteTime(path, lastModified);
        }
        /// <summary>
        /// Extracts the specified zip file to the specified directory.
        /// </summary>
        /// <param name="sourceFileName">Path of source zip file.</param>
        /// <param name="targetPath">Path of target extraction directory.</param>
        /// <param name="overwrite">True to overwrite existing files; otherwise false.</param>
        public static void ExtractZipFile(string sourceFileName, string targetPath, bool overwrite)
        {
            // The extraction root is created up front, so it exists even when the archive has no
            // entries.
            DirectoryEx.Create(targetPath);

            // The root is made absolute and given a trailing separator so the prefix test in
            // EnsureWithinDirectory cannot match a sibling folder. With root C:\out\, the path
            // C:\outside\x is rejected, whereas a plain prefix test against C:\out would accept
            // it.
            var rootPath = Path.GetFullPath(targetPath);
            if (!rootPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                rootPath += Path.DirectorySeparatorChar;

            // Entries are handled in archive order; an exception part-way through leaves the
            // entries already written on disk.
            using (var zip = ZipFile.Open(sourceFileName, ZipArchiveMode.Read))
            {
                foreach (var entry in zip.Entries)
                {
                    // A name ending in a forward slash is a directory entry; every other entry is
                    // written as a file.
                    if (!entry.FullName.EndsWith("/"))
                    {
                        // Zip entry names use forward slashes. They are converted to backslashes
                        // and checked against the root before anything is written, so an entry
                        // such as ..\x.txt raises InvalidDataException.
                        var filePath = EnsureWithinDirectory(
                            rootPath,
                            PathEx.Combine(
                                targetPath,
                                entry.FullName.Replace('/', '\\')
                            )
                        );
                        // Archives need not contain separate directory entries, so each file's
                        // parent folder is created here.
                        var directoryPath = PathEx.GetDirectoryName(filePath);
                        if (!string.IsNullOrEmpty(directoryPath))
                        {
                            DirectoryEx.Create(directoryPath);
                        }

                        // With overwrite false, CreateNew makes an existing file an error; with
                        // true, Create truncates it. FileShare.None keeps other processes out
                        // while the entry is copied.
                        using (var targetStream = FileEx.Open(filePath, overwrite ? FileMode.Create : FileMode.CreateNew, FileAccess.Write, FileShare.None))
                        using (var sourceStream = entry.Open())
                        {
                            sourceStream.CopyTo(targetStream);
                        }
                    }
                    else
                    {
                        // The trailing separator is trimmed before the check and
                        // EnsureWithinDirectory adds one back, so an entry that names the root
                        // itself, such as "/", still passes.
                        DirectoryEx.Create(
                            EnsureWithinDirectory(
                                rootPath,
                                PathEx.Combine(
                                    targetPath,
                                    entry.FullName.Replace('/', '\\').TrimEnd('\\')
                                )
                            )
                        );
                    }
                }
            }
        }
        /// <summary>
        /// Resolves path to an absolute form and throws unless the result is the root or lies under
        /// it. rootPath must already be absolute and end in a separator, and case is ignored in the
        /// comparison. The method returns the path unchanged rather than the resolved form, so
        /// callers keep using the path they combined.
        /// </summary>
        private static string EnsureWithinDirectory(string rootPath, string path)
        {
            var fullPath = Path.GetFullPath(path);
            // Adding a separator lets the root itself match, and stops C:\out2 from matching the
            // root C:\out\.
            var comparePath = fullPath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? fullPath : fullPath + Path.DirectorySeparatorChar;
            if (!comparePath.StartsWith(rootPath, StringComparison.OrdinalIgnoreCase))
                throw new InvalidDataException("Zip entry path is outside of the target extraction directory: " + path);

            return path;
        }
        /// <summary>
        /// Creates a zip file containing all of the contents of the specified directory.
        /// </summary>
        /// <param name="sourcePath">Path of source directory to be zipped.</param>
        /// <param name="targetFileName">Path of target zip file to create.</param>
        public static void CreateZipFile(string sourcePath, string targetFileName)
        {
            // The archive holds the directory's contents without the directory itself, and
            // CreateFromDirectory throws if the target zip file already exists.
            ZipFile.CreateFromDirectory(sourcePath, targetFileName);
        }

        /// <summary>
        /// Asynchronously gets information about the target directory.
        /// </summary>
        /// <param name="path">Target directory path.</param>
        /// <returns>File system information.</returns>
        public Task<SlimDirectoryInfo> GetDirectoryInfoAsync(string path)
        {
            // Like every Async member here, this does the work now and wraps the value in a task
            // that is already complete.
            return Task.FromResult(this.GetDirectoryInfo(path));
        }

        /// <summary>
        /// Asynchronously retrieves an array of <see cref="SlimFileSystemInfo"/> objects that represent all of the files and subdirectories in a directory.
        /// </summary>
        /// <param name="path">Target directory path.</param>
        /// <param name="mask">File name mask.</param>
        /// <returns>Array of file system information objects.</returns>
        public Task<IList<SlimFileSystemInfo>> GetFileSystemInfosAsync(string path, MaskingContext mask)
        {
            return Task.FromResult(this.GetFileSystemInfos(path, mask));
        }
        /// <summary>
        /// Asynchronously gets information about the target file.
        /// </summary>
        /// <param name="path">Target file path.</param>
        /// <returns>File system information.</returns>
        public Task<SlimFileInfo> GetFileInfoAsync(string path)
        {
            return Task.FromResult(this.GetFileInfo(path));
        }
        /// <summary>
        /// Asynchronously determines whether the specified file exists.
        /// </summary>
        /// <param name="path">Path to check for existence.</param>
        /// <returns>True if the file exists; false if it does not exist or an error occurs when trying to determine if the specified file exists.</returns>
        public Task<bool> FileExistsAsync(string path)
        {
            return Task.FromResult(this.FileExists(path));
        }
        /// <summary>
        /// Asynchronously determines whether the specified directory exists.
        /// </summary>
        /// <param name="path">Path to check for existence.</param>
        /// <returns>True if the file exists; false if it does not exist or an error occurs when trying to determine if the specified file exists.</returns>
        public Task<bool> DirectoryExistsAsync(string path)
        {
            return Task.FromResult(this.DirectoryExists(path));
        }
        /// <summary>
        /// Asynchronously creates a directory and its parent directories if necessary.
        /// </summary>
        /// <param name="path">The target directory path.</param>
        public Task CreateDirectoryAsync(string path)
        {
            // For operations with no result, the work runs first and then a completed task with a
            // null result is returned; an exception means no task is returned at all.
            this.CreateDirectory(path);

            return Task.FromResult<object>(null);
        }
        /// <summary>
        /// Asynchronously deletes the specified files.
        /// </summary>
        /// <param name="fileNames">Files to delete.</param>
        public Task DeleteFilesAsync(string[] fileNames)
        {
            this.DeleteFiles(fileNames);

            return Task.FromResult<object>(null);
        }
        /// <summary>
        /// Asynchronously deletes the contents of the specified directory.
        /// </summary>
        /// <param name="path">Path of directory to clear.</param>
        public Task ClearDirectoryAsync(string path)
        {
            this.ClearDirectory(path);

            return Task.FromResult<object>(null);
        }
        /// <summary>
        /// Asynchronously deletes the specified directories.
        /// </summary>
        /// <param name="directoryNames">Names of directories to delete.</param>
        public Task DeleteDirectoriesAsync(string[] directoryNames)
        {
            this.DeleteDirectories(directoryNames);

            return Task.FromResult<object>(null);
        }
        /// <summary>
        /// Asynchronously opens a file on the target machine.
        /// </summary>
        /// <param name="path">Name of file to open.</param>
        /// <param name="fileMode">File-stream mode.</param>
        /// <param name="fileAccess">Access type.</param>
        /// <returns>Opened file stream.</returns>
        public Task<Stream> OpenFileAsync(string path, FileMode fileMode, FileAccess fileAccess)
        {
            // The stream is opened before the task is returned, so an open that fails throws from
            // this call.
            return Task.FromResult(this.OpenFile(path, fileMode, fileAccess));
        }
        /// <summary>
        /// Sets the attributes of the specified file.
        /// </summary>
        /// <param name="path">Path of file.</param>
        /// <param name="fileAttributes">Attributes to set.</param>
        public Task SetAttributesAsync(string path, FileAttributes fileAttributes)
        {
            this.SetAttributes(path, fileAttributes);

            return Task.FromResult<object>(null);
        }
        /// <summary>
        /// Sets the last write time of the specified file or directory to the given date.
        /// </summary>
        /// <param name="path">Path of file or directory.</param>
        /// <param name="lastModified">Date to set as last write time.</param>
        public Task SetLastWriteTimeAsync(string path, DateTime lastModified)
        {
            this.SetLastWriteTime(path, lastModified);

            return Task.FromResult<object>(null);
        }
        /// <summary>
        /// Gets the attributes of the specified file.
        /// </summary>
        /// <param name="path">Path of file.</param>
        /// <returns>File attributes.</returns>
        public Task<FileAttributes> GetAttributesAsync(string path)
        {
            return Task.FromResult(this.GetAttributes(path));
        }
        /// <summary>
        /// Asynchronously copies each specified file.
        /// </summary>
        /// <param name="sourceDirName">Source directory path.</param>
        /// <param name="sourceFileNames">Relative paths of files in source directory to copy.</param>
        /// <param name="destDirName">Target directory path.</param>
        /// <param name="destFileNames">Relative paths of file in target directory to create.</param>
        /// <param name="overwrite">Overwrites existing files iff true.</param>
        /// <param name="createDirectory">Creates target directory iff true.</param>
        public Task FileCopyBatchAsync(string sourceDirName, string[] sourceFileNames, string destDirName, string[] destFileNames, bool overwrite, bool createDirectory)
        {
            // This calls the same static batch copy that the remote executer's wrapper uses, so
            // local and remote runs share the same validation and read-only handling.
            FileCopyBatch(sourceDirName, sourceFileNames, destDirName, destFileNames, overwrite, createDirectory);
            return Task.FromResult<object>(null);
        }
        /// <summary>
        /// Asynchronously moves the specified directory and its contents to a new path.
        /// </summary>
        /// <param name="sourceDirName">Path of directory to move.</param>
        /// <param name="destDirName">Path of new directory.</param>
        public Task MoveDirectoryAsync(string sourceDirName, string destDirName)
        {
            this.MoveDirectory(sourceDirName, destDirName);

            return Task.FromResult<object>(null);
        }
        /// <summary>
        /// Asynchronously moves the specified file to a new path, providing the option to specify a new file name.
        /// </summary>
        /// <param name="sourceFileName">Path of file to move.</param>
        /// <param name="targetFileName">Path of new file.</param>
        /// <param name="overwrite">If true, any existing files are overwritten.</param>
        public Task MoveFileAsync(string sourceFileName, string targetFileName, bool overwrite)
        {
            this.MoveFile(sourceFileName, targetFileName, overwrite);

            return Task.FromResult<object>(null);
        }
        /// <summary>
        /// Asynchronously returns the base working directory that relative input paths are assumed to be relative to.
        /// </summary>
        /// <returns>Base working directory.</returns>
        public Task<string> GetBaseWorkingDirectoryAsync()
        {
            return Task.FromResult(this.GetBaseWorkingDirectory());
        }
        /// <summary>
        /// Asynchronously creates a zip file containing all of the contents of the specified directory.
        /// </summary>
        /// <param name="sourcePath">Path of source directory to be zipped.</param>
        /// <param name="targetFileName">Path of target zip file to create.</param>
        public Task CreateZipFileAsync(string sourcePath, string targetFileName)
        {
            // Runs the static zip creation on the calling thread and then returns a completed
            // task.
            CreateZipFile(sourcePath, targetFileName);
            return Task.FromResult<object>(null);
        }
        /// <summary>
        /// Asynchronously extracts the specified zip file to the specified directory.
        /// </summary>
        /// <param name="sourceFileName">Path of source zip file.</param>
        /// <param name="targetPath">Path of target extraction directory.</param>
        /// <param name="overwrite">True to overwrite existing files; otherwise false.</param>
        public Task ExtractZipFileAsync(string sourceFileName, string targetPath, bool overwrite)
        {
            // The path checks in ExtractZipFile apply here as well, because this calls the same
            // static method.
            ExtractZipFile(sourceFileName, targetPath, overwrite);
            return Task.FromResult<object>(null);
        }

        /// <summary>
        /// Asynchronously copies the specified file.
        /// </summary>
        /// <param name="sourcePath">Source file path.</param>
        /// <param name="targetPath">Target file path.</param>
        /// <param name="overwrite">Overwrites the target file iff true.</param>
        public Task CopyFileAsync(string sourcePath, string targetPath, bool overwrite)
        {
            this.CopyFile(sourcePath, targetPath, overwrite);
            return Task.FromResult<object>(null);
        }
    }
}
