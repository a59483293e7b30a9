/*
 * Performs the same file operations as the local executer, but through an agent client. Most
 * methods pass a static helper delegate and its arguments to RemoteMethodExecuter, using the agent
 * client as the IRemoteMethodExecuter, and return the resulting task. Opening a file instead uses
 * the client's own file API, which gives a stream over the remote file. Zip and batch-copy calls
 * go through private static wrappers that forward to the local executer's static methods. Deletes
 * are sent in parallel groups of ten.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.IO;
using Privobex.IO;

namespace Privobex.Agents
{
    /// <summary>
    /// Baseline implementation of <see cref="IFileOperationsExecuter"/> that performs operations using a <see cref="PrivobexAgentClient"/>.
    /// </summary>
    [Undisclosed]
    public abstract class RemoteFileOperationsExecuter : IFileOperationsExecuter
    {
        /// <summary>
        /// The <see cref="IRemoteMethodExecuter"/> instance used to execute remote method calls.
        /// </summary>
        protected IRemoteMethodExecuter remoteMethod;
        /// <summary>
        /// The <see cref="PrivobexAgentClient"/> to use for reading and writing files.
        /// </summary>
        protected PrivobexAgentClient agentClient;

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoteFileOperationsExecuter"/> class using the specified <see cref="PrivobexAgentClient"/>.
        /// </summary>
        /// <param name="agentClient"><see cref="PrivobexAgentClient"/> used for file operations.</param>
        protected RemoteFileOperationsExecuter(PrivobexAgentClient agentClient)
        {
            // A null client is rejected here, so every later call can rely on both fields being
            // set.
            if (agentClient == null)
                throw new ArgumentNullException(nameof(agentClient));

            // The same client is stored twice: as the method invoker for helper calls, and as the
            // concrete client used by OpenFileAsync.
            this.remoteMethod = agentClient;
            this.agentClient = agentClient;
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
        /// Asynchronously returns the base working directory that relative input paths are assumed to be relative to.
        /// </summary>
        /// <returns>Base working directory.</returns>
        public abstract Task<string> GetBaseWorkingDirectoryAsync();
        /// <summary>
        /// Combines the specified paths.
        /// </summary>
        /// <param name="path1">The first path.</param>
        /// <param name="path2">The second path.</param>
        /// <returns>The combined path.</returns>
        public string CombinePath(string path1, string path2)
        {
            // Combining happens on this side with no call to the agent.
            return PathEx.Combine(path1, path2);
        }

        /// <summary>
        /// Asynchronously deletes the contents of the specified directory.
        /// </summary>
        /// <param name="path">Path of directory to clear.</param>
        public Task ClearDirectoryAsync(string path)
        {
            // The helper and its argument are handed over together; the task completes when the
            // invocation through the client finishes, and any failure comes back through that
            // task.
            return RemoteMethodExecuter.InvokeActionAsync<string>(
                this.remoteMethod,
                DirectoryEx.Clear,
                path
            );
        }
        /// <summary>
        /// Asynchronously copies the specified file.
        /// </summary>
        /// <param name="sourcePath">Source file path.</param>
        /// <param name="targetPath">Target file path.</param>
        /// <param name="overwrite">Overwrites the target file iff true.</param>
        public Task CopyFileAsync(string sourcePath, string targetPath, bool overwrite)
        {
            // The generic arguments state the parameter types explicitly, because a method group
            // such as FileEx.Copy cannot have its Action type inferred otherwise.
            return RemoteMethodExecuter.InvokeActionAsync<string, string, bool>(
                this.remoteMethod,
                FileEx.Copy,
                sourcePath,
                targetPath,
                overwrite
            );
        }
        /// <summary>
        /// Asynchronously creates a directory and its parent directories if necessary.
        /// </summary>
        /// <param name="path">The target directory path.</param>
        public Task CreateDirectoryAsync(string path)
        {
            return RemoteMethodExecuter.InvokeActionAsync<string>(
                this.remoteMethod,
                DirectoryEx.Create,
                path
            );
        }
        /// <summary>
        /// Asynchronously determines whether the specified directory exists.
        /// </summary>
        /// <param name="path">Path to check for existence.</param>
        /// <returns>True if the file exists; false if it does not exist or an error occurs when trying to determine if the specified file exists.</returns>
        public Task<bool> DirectoryExistsAsync(string path)
        {
            // InvokeFuncAsync returns the helper's result as the task's value, here true or false.
            return RemoteMethodExecuter.InvokeFuncAsync<string, bool>(
                this.remoteMethod,
                DirectoryEx.Exists,
                path
            );
        }
        /// <summary>
        /// Asynchronously determines whether the specified file exists.
        /// </summary>
        /// <param name="path">Path to check for existence.</param>
        /// <returns>True if the file exists; false if it does not exist or an error occurs when trying to determine if the specified file exists.</returns>
        public Task<bool> FileExistsAsync(string path)
        {
            return RemoteMethodExecuter.InvokeFuncAsync<string, bool>(
                this.remoteMethod,
                FileEx.Exists,
                path
            );
        }
        /// <summary>
        /// Asynchronously gets the attributes of the specified file.
        /// </summary>
        /// <param name="path">Path of file.</param>
        /// <returns>File attributes.</returns>
        public Task<FileAttributes> GetAttributesAsync(string path)
        {
            // This follows the same pattern with an enum result; the attributes come back as the
            // task's value.
            return RemoteMethodExecuter.InvokeFuncAsync<string, FileAttributes>(
                this.remoteMethod,
                FileEx.GetAttributes,
                path
            );
        }
        /// <summary>
        /// Asynchronously gets information about the target directory.
        /// </summary>
        /// <param name="path">Target directory path.</param>
        /// <returns>File system information.</returns>
        public Task<SlimDirectoryInfo> GetDirectoryInfoAsync(string path)
        {
            return RemoteMethodExecuter.InvokeFuncAsync<string, SlimDirectoryInfo>(
                this.remoteMethod,
                DirectoryEx.GetInfo,
                path
            );
        }
        /// <summary>
        /// Asynchronously gets information about the target file.
        /// </summary>
        /// <param name="path">Target file path.</param>
        /// <returns>File system information.</returns>
        public Task<SlimFileInfo> GetFileInfoAsync(string path)
        {
            return RemoteMethodExecuter.InvokeFuncAsync<string, SlimFileInfo>(
                this.remoteMethod,
                FileEx.GetInfo,
                path
            );
        }
        /// <summary>
        /// Asynchronously retrieves an array of <see cref="SlimFileSystemInfo"/> objects that represent all of the files and subdirectories in a directory.
        /// </summary>
        /// <param name="path">Target directory path.</param>
        /// <param name="mask">File name mask.</param>
        /// <returns>Array of file system information objects.</returns>
        public Task<IList<SlimFileSystemInfo>> GetFileSystemInfosAsync(string path, MaskingContext mask)
        {
            // The two argument types are listed before the result type; the MaskingContext is
            // passed along as an ordinary argument.
            return RemoteMethodExecuter.InvokeFuncAsync<string, MaskingContext, IList<SlimFileSystemInfo>>(
                this.remoteMethod,
                DirectoryEx.GetFileSystemInfos,
                path,
                mask
            );
        }
        /// <summary>
        /// Asynchronously moves the specified directory and its contents to a new path.
        /// </summary>
        /// <param name="sourceDirName">Path of directory to move.</param>
        /// <param name="destDirName">Path of new directory.</param>
        public Task MoveDirectoryAsync(string sourceDirName, string destDirName)
        {
            // The move is a single invocation, so it either reports success or raises the helper's
            // exception through the task.
            return RemoteMethodExecuter.InvokeActionAsync<string, string>(
                this.remoteMethod,
                DirectoryEx.Move,
                sourceDirName,
                destDirName
            );
        }
        /// <summary>
        /// Asynchronously moves the specified file to a new path, providing the option to specify a new file name.
        /// </summary>
        /// <param name="sourceFileName">Path of file to move.</param>
        /// <param name="targetFileName">Path of new file.</param>
        /// <param name="overwrite">If true, any existing files are overwritten.</param>
        public Task MoveFileAsync(string sourceFileName, string targetFileName, bool overwrite)
        {
            return RemoteMethodExecuter.InvokeActionAsync<string, string, bool>(
                this.remoteMethod,
                FileEx.Move,
                sourceFileName,
                targetFileName,
                overwrite
            );
        }
        /// <summary>
        /// Asynchronously sets the attributes of the specified file.
        /// </summary>
        /// <param name="path">Path of file.</param>
        /// <param name="fileAttributes">Attributes to set.</param>
        public Task SetAttributesAsync(string path, FileAttributes fileAttributes)
        {
            return RemoteMethodExecuter.InvokeActionAsync<string, FileAttributes>(
                this.remoteMethod,
                FileEx.SetAttributes,
                path,
                fileAttributes
            );
        }
        /// <summary>
        /// Sets the last write time of the specified file or directory to the given date.
        /// </summary>
        /// <param name="path">Path of file or directory.</param>
        /// <param name="lastModified">Date to set as last write time.</param>
        public Task SetLastWriteTimeAsync(string path, DateTime lastModified)
        {
            return RemoteMethodExecuter.InvokeActionAsync<string, DateTime>(
                this.remoteMethod,
                FileEx.SetLastWriteTime,
                path,
                lastModified
            );
        }
        /// <summary>
        /// Creates a zip file containing all of the contents of the specified directory.
        /// </summary>
        /// <param name="sourcePath">Path of source directory to be zipped.</param>
        /// <param name="targetFileName">Path of target zip file to create.</param>
        public Task CreateZipFileAsync(string sourcePath, string targetFileName)
        {
            // The delegate targets this class's private wrapper, which runs the same zip code as
            // the local executer.
            return RemoteMethodExecuter.InvokeActionAsync<string, string>(
                this.remoteMethod,
                CreateRemoteZipFile,
                sourcePath,
                targetFileName
            );
        }
        /// <summary>
        /// Extracts the specified zip file to the specified directory.
        /// </summary>
        /// <param name="sourceFileName">Path of source zip file.</param>
        /// <param name="targetPath">Path of target extraction directory.</param>
        /// <param name="overwrite">True to overwrite existing files; otherwise false.</param>
        public Task ExtractZipFileAsync(string sourceFileName, string targetPath, bool overwrite)
        {
            // The extraction path checks in LocalFileOperationsExecuter.ExtractZipFile apply here,
            // because the wrapper forwards to that method.
            return RemoteMethodExecuter.InvokeActionAsync<string, string, bool>(
                this.remoteMethod,
                ExtractRemoteZipFile,
                sourceFileName,
                targetPath,
                overwrite
            );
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
            // Six parameters are passed through the general InvokeMethodAsync, with the Action
            // type spelled out so that the wrapper's method group converts to a delegate.
            return RemoteMethodExecuter.InvokeMethodAsync(
                this.remoteMethod,
                new Action<string, string[], string, string[], bool, bool>(RemoteFileCopyBatch),
                sourceDirName,
                sourceFileNames,
                destDirName,
                destFileNames,
                overwrite,
                createDirectory
            );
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
            // Validated here because this call goes straight to the agent client rather than
            // through a helper; an empty path also raises ArgumentNullException, and it is thrown
            // directly rather than through the task.
            if (string.IsNullOrEmpty(path))
                throw new ArgumentNullException(nameof(path));

            // Read-only opens allow other readers; any write access asks for exclusive use. So
            // Read maps to FileShare.Read, while Write and ReadWrite map to FileShare.None.
            return this.agentClient.OpenFileAsync(path, fileMode, fileAccess, fileAccess == FileAccess.Read ? FileShare.Read : FileShare.None);
        }
        /// <summary>
        /// Deletes the specified directories.
        /// </summary>
        /// <param name="directoryNames">Names of directories to delete.</param>
        public Task DeleteDirectoriesAsync(string[] directoryNames)
        {
            // Directories are removed in parallel groups of ten, as described in
            // DeleteFileOrDirectory.
            return this.DeleteFileOrDirectory(
                directoryNames,
                DirectoryEx.Delete
            );
        }
        /// <summary>
        /// Deletes the specified files.
        /// </summary>
        /// <param name="fileNames">Files to delete.</param>
        public Task DeleteFilesAsync(string[] fileNames)
        {
            return this.DeleteFileOrDirectory(
                fileNames,
                FileEx.Delete
            );
        }

        /// <summary>
        /// Sends one invocation per name, at most ten at a time. Each group of ten is started
        /// together and awaited in full before the next group begins, and the leftover names form a
        /// final smaller group. For 23 names the groups are 10, 10 and 3. A failure appears after
        /// its whole group finishes, and no later group is started.
        /// </summary>
        private async Task DeleteFileOrDirectory(string[] names, Action<string> action)
        {
            // Integer division gives the number of full groups: 23 / 10 = 2.
            int batches = names.Length / 10;

            for (int batch = 0; batch < batches; batch++)
            {
                var tasks = new Task[10];

                for (int i = 0; i < tasks.Length; i++)
                {
                    // The index batch * 10 + i walks the names in order, so group 1 covers indexes
                    // 10 to 19.
                    var name = names[(batch * 10) + i];
                    tasks[i] = RemoteMethodExecuter.InvokeActionAsync<string>(
                        this.remoteMethod,
                        action,
                        name
                    );
                }

                // WhenAll waits for every task in the group even if one fails, then rethrows the
                // first failure.
                await Task.WhenAll(tasks).ConfigureAwait(false);
            }

            // The remainder gives the size of the last group: 23 % 10 = 3 names, starting at index
            // 20, right after the last full group.
            int leftOver = names.Length % 10;
            // When the count is a multiple of ten, including zero, no final group is sent.
            if (leftOver > 0)
            {
                var tasks = new Task[leftOver];

                for (int i = 0; i < tasks.Length; i++)
                {
                    var name = names[(batches * 10) + i];
                    tasks[i] = RemoteMethodExecuter.InvokeActionAsync<string>(
                        this.remoteMethod,
                        action,
                        name
                    );
                }

                await Task.WhenAll(tasks).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Forwards to the local executer's static method, so a remote call runs the same zip code
        /// as a local one.
        /// </summary>
        private static void CreateRemoteZipFile(string sourcePath, string targetFileName)
        {
            LocalFileOperationsExecuter.CreateZipFile(sourcePath, targetFileName);
        }
        /// <summary>
        /// Forwards unchanged, including the check that keeps every entry inside the target
        /// directory.
        /// </summary>
        private static void ExtractRemoteZipFile(string sourceFileName, string targetPath, bool overwrite)
        {
            LocalFileOperationsExecuter.ExtractZipFile(sourceFileName, targetPath, overwrite);
        }

        /// <summary>
        /// Forwards to the static batch copy, including its argument checks and read-only handling.
        /// </summary>
        private static void RemoteFileCopyBatch(string sourceDirName, string[] sourceFileNames, string destDirName, string[] destFileNames, bool overwrite, bool createDirectory)
        {
            LocalFileOperationsExecuter.FileCopyBatch(sourceDirName, sourceFileNames, destDirName, destFileNames, overwrite, createDirectory);
        }
    }
}
