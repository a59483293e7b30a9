using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Privobex.IO;

namespace Privobex.Agents
{
    /// <summary>
    /// Contains extensions for IFileOperationsExecuter.
    /// </summary>
    public static class FileOperationsExecuter
    {
        /// <summary>
        /// Combines the specified paths.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="paths">Paths.</param>
        public static string CombinePath(this IFileOperationsExecuter agent, params string[] paths)
        {
            if (agent == null)
                throw new ArgumentNullException(nameof(agent));
            if (paths == null)
                throw new ArgumentNullException(nameof(paths));
            if (paths.Length == 0)
                return string.Empty;

            if (paths.Length == 1)
                return paths[0];

            var result = paths[0];
            for (int i = 1; i < paths.Length; i++)
                result = agent.CombinePath(result, paths[i]);

            return result;
        }
        /// <summary>
        /// Copies the file specified by sourcePath to the location specified by targetPath overwriting
        /// if overwrite is true.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="sourcePath">The path of the file to copy.</param>
        /// <param name="targetPath">The path of the file to be copied to.</param>
        /// <param name="overwrite">Is on if the existing file should be overwritten if it exists.</param>
        public static void CopyFile(this IFileOperationsExecuter agent, string sourcePath, string targetPath, bool overwrite)
        {
            if (agent == null)
                throw new ArgumentNullException(nameof(agent));

            agent.CopyFileAsync(sourcePath, targetPath, overwrite).WaitAndUnwrapExceptions();
        }
        /// <summary>
        /// Gets a data structure containing the properties of the directory specified by path.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">The path of the directory to get the properties for.</param>
        /// <returns>A data structure containing the properties of the directory specified by path.</returns>
        public static SlimDirectoryInfo GetDirectoryInfo(this IFileOperationsExecuter agent, string path)
        {
            if (agent == null)
                throw new ArgumentNullException(nameof(agent));

            return agent.GetDirectoryInfoAsync(path).Result();
        }
        /// <summary>
        /// Gets a list of all files or directories that are in the directory specified by path
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">The path of the directory to search in</param>
        /// <param name="mask">The masking context to use for this query.</param>
        /// <returns>List of all files or directories that are in the directory specified by path.</returns>
        public static IList<SlimFileSystemInfo> GetFileSystemInfos(this IFileOperationsExecuter agent, string path, MaskingContext mask)
        {
            if (agent == null)
                throw new ArgumentNullException(nameof(agent));

            return agent.GetFileSystemInfosAsync(path, mask).Result();
        }
        /// <summary>
        /// Gets a data structure containing the properties of the file specified by path.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">The path of the file to get the properties from.</param>
        /// <returns>A data structure containing the properties of the file specified by path.</returns>
        public static SlimFileInfo GetFileInfo(this IFileOperationsExecuter agent, string path)
        {
            if (agent == null)
                throw new ArgumentNullException(nameof(agent));

            return agent.GetFileInfoAsync(path).Result();
        }
        /// <summary>
        /// Determine whether the given file exists.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">The path of the file to check.</param>
        /// <returns>True if file exists, false otherwise.</returns>
        public static bool FileExists(this IFileOperationsExecuter agent, string path)
        {
            if (agent == null)
                throw new ArgumentNullException(nameof(agent));

            return agent.FileExistsAsync(path).Result();
        }
        /// <summary>
        /// Determine whether the given directory exists.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">The path of the directory to check.</param>
        /// <returns>True if directory exists, false otherwise.</returns>
        public static bool DirectoryExists(this IFileOperationsExecuter agent, string path)
        {
            if (agent == null)
                throw new ArgumentNullException(nameof(agent));

            return agent.DirectoryExistsAsync(path).Result();
        }
        /// <summary>
        /// Creates the specified directory including all necessary subdirectories.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">The path of the directory to create</param>
        public static void CreateDirectory(this IFileOperationsExecuter agent, string path)
        {
            if (agent == null)
                throw new ArgumentNullException(nameof(agent));

            agent.CreateDirectoryAsync(path).WaitAndUnwrapExceptions();
        }
        /// <summary>
        /// Deletes the specified files.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="fileNames">The list of files to delete.</param>
        public static void DeleteFiles(this IFileOperationsExecuter agent, string[] fileNames)
        {
            if (agent == null)
                throw new ArgumentNullException(nameof(agent));

            agent.DeleteFilesAsync(fileNames).WaitAndUnwrapExceptions();
        }
        /// <summary>
        /// Clears the specified directory.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">The name of the directory to clear.</param>
        public static void ClearDirectory(this IFileOperationsExecuter agent, string path)
        {
            if (agent == null)
                throw new ArgumentNullException(nameof(agent));

            agent.ClearDirectoryAsync(path).WaitAndUnwrapExceptions();
        }
        /// <summary>
        /// Deletes the specified directories.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="directoryNames">List of directory names to remove.</param>
        public static void DeleteDirectories(this IFileOperationsExecuter agent, string[] directoryNames)
        {
            if (agent == null)
                throw new ArgumentNullException(nameof(agent));

            agent.DeleteDirectoriesAsync(directoryNames).WaitAndUnwrapExceptions();
        }
        /// <summary>
        /// The steam continas that conents of the file specified by the path parameter.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">The path of the file to open.</param>
        /// <param name="fileMode">A value that specifies whether a file is created if one does not exist, and determines whether the contents of existing files are retained or overwritten.</param>
        /// <param name="fileAccess">A value that specifies the access to the file.</param>
        /// <returns>The resulting stream to interact with the file.</returns>
        public static Stream OpenFile(this IFileOperationsExecuter agent, string path, FileMode fileMode, FileAccess fileAccess)
        {
            if (agent == null)
                throw new ArgumentNullException(nameof(agent));

            return agent.OpenFileAsync(path, fileMode, fileAccess).Result();
        }
        /// <summary>
        /// Sets the attributes of the specified file directory with the specified path.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">The file to apply the specified attributes to.</param>
        /// <param name="fileAttributes">A bitwise combination of attributes.</param>
        public static void SetAttributes(this IFileOperationsExecuter agent, string path, FileAttributes fileAttributes)
        {
            if (agent == null)
                throw new ArgumentNullException(nameof(agent));

            agent.SetAttributesAsync(path, fileAttributes).WaitAndUnwrapExceptions();
        }
        /// <summary>
        /// Sets the write time of a file or directory.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">The path of the file or directory for which to set the modification date.</param>
        /// <param name="lastModified">The datetime to set on the last modify date</param>
        public static void SetLastWriteTime(this IFileOperationsExecuter agent, string path, DateTime lastModified)
        {
            if (agent == null)
                throw new ArgumentNullException(nameof(agent));

            agent.SetLastWriteTimeAsync(path, lastModified).WaitAndUnwrapExceptions();
        }
        /// <summary>
        ///  Gets a FileAttributes object for the specified file or directory
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">The path of the file or directory from which to obtain attribute information</param>
        /// <returns>A FileAttributes object for the specified file or directory.</returns>
        public static FileAttributes GetAttributes(this IFileOperationsExecuter agent, string path)
        {
            if (agent == null)
                throw new ArgumentNullException(nameof(agent));

            return agent.GetAttributesAsync(path).Result();
        }
        /// <summary>
        /// Copies the specified file names(if null, it will be all the files) in the given directory to the destination directory/files.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="sourceDirName">Source file location.</param>
        /// <param name="sourceFileNames">The list of file names to copy. If sourceFileNames is empty or null, all files in the source directory will be copied to the destination directory.</param>
        /// <param name="destDirName">The directory to copy the files to.</param>
        /// <param name="destFileNames">The specific file names for the destination files.</param>
        /// <param name="createDirectory">Create the destination directory if it doesn't exist.</param>
        /// <param name="overwrite">If the file exists already, overwrite it.</param>
        public static void FileCopyBatch(this IFileOperationsExecuter agent, string sourceDirName, string[] sourceFileNames, string destDirName, string[] destFileNames, bool overwrite, bool createDirectory)
        {
            if (agent == null)
                throw new ArgumentNullException(nameof(agent));

            agent.FileCopyBatchAsync(sourceDirName, sourceFileNames, destDirName, destFileNames, overwrite, createDirectory).WaitAndUnwrapExceptions();
        }
        /// <summary>
        /// Moves a directory within the same volume to a new path.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="sourceDirName">The directory to move</param>
        /// <param name="destDirName">The new name of the directory.</param>
        public static void MoveDirectory(this IFileOperationsExecuter agent, string sourceDirName, string destDirName)
        {
            if (agent == null)
                throw new ArgumentNullException(nameof(agent));

            agent.MoveDirectoryAsync(sourceDirName, destDirName).WaitAndUnwrapExceptions();
        }
        /// <summary>
        /// Moves a specified file to a new name, location, and/or volume.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="sourceFileName">The name of the file to move</param>
        /// <param name="targetFileName">The new path for the file.</param>
        /// <param name="overwrite">If the destination file already exists, overwrite it.</param>
        public static void MoveFile(this IFileOperationsExecuter agent, string sourceFileName, string targetFileName, bool overwrite)
        {
            if (agent == null)
                throw new ArgumentNullException(nameof(agent));

            agent.MoveFileAsync(sourceFileName, targetFileName, overwrite).WaitAndUnwrapExceptions();
        }
        /// <summary>
        /// Get the Base working directory for the agent to perform IO operations
        /// </summary>
        /// <param name="agent">Agent.</param>
        public static string GetBaseWorkingDirectory(this IFileOperationsExecuter agent)
        {
            if (agent == null)
                throw new ArgumentNullException(nameof(agent));

            return agent.GetBaseWorkingDirectoryAsync().Result();
        }
        /// <summary>
        ///  Creates a Zip file containing the contents of the source file directory
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="sourcePath">The directory with the contents to be zipped up.</param>
        /// <param name="targetFileName">The value of the target file name parameter is the name of the archive to be created.</param>
        public static void CreateZipFile(this IFileOperationsExecuter agent, string sourcePath, string targetFileName)
        {
            if (agent == null)
                throw new ArgumentNullException(nameof(agent));

            agent.CreateZipFileAsync(sourcePath, targetFileName).WaitAndUnwrapExceptions();
        }
        /// <summary>
        /// The function extracts all files from the archive sourceFileName to the targetPath directory
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="sourceFileName">The value of the parameter sourceFileName is the name of the archive file to be extracted</param>
        /// <param name="targetPath">The value of the parameter targetPath is the destination directory of the extracted files.</param>
        /// <param name="overwrite">Should overwrite file.</param>
        public static void ExtractZipFile(this IFileOperationsExecuter agent, string sourceFileName, string targetPath, bool overwrite)
        {
            if (agent == null)
                throw new ArgumentNullException(nameof(agent));

            agent.ExtractZipFileAsync(sourceFileName, targetPath, overwrite).WaitAndUnwrapExceptions();
        }
        /// <summary>
        /// Deletes the specified file.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="fileName">The file to remove</param>
        public static void DeleteFile(this IFileOperationsExecuter agent, string fileName)
        {
            DeleteFileAsync(agent, fileName).WaitAndUnwrapExceptions();
        }
        /// <summary>
        /// Deletes the specified file.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="fileName">The file to remove</param>
        public static Task DeleteFileAsync(this IFileOperationsExecuter agent, string fileName)
        {
            if (agent == null)
                throw new ArgumentNullException(nameof(agent));

            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException(nameof(fileName));

            return agent.DeleteFilesAsync(new string[] { fileName });
        }
        /// <summary>
        /// Deletes the specified directory.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="dirName">The directory to remove</param>
        public static void DeleteDirectory(this IFileOperationsExecuter agent, string dirName)
        {
            DeleteDirectoryAsync(agent, dirName).WaitAndUnwrapExceptions();
        }
        /// <summary>
        /// Deletes the specified directory.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="dirName">The directory to remove</param>
        public static Task DeleteDirectoryAsync(this IFileOperationsExecuter agent, string dirName)
        {
            if (agent == null)
                throw new ArgumentNullException(nameof(agent));

            if (string.IsNullOrEmpty(dirName))
                throw new ArgumentNullException(nameof(dirName));

            return agent.DeleteDirectoriesAsync(new string[] { dirName });
        }
        /// <summary>
        /// Reads the contents of the given file as bytes.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">Path.</param>
        public static byte[] ReadFileBytes(this IFileOperationsExecuter agent, string path)
        {
            return ReadFileBytesAsync(agent, path).Result();
        }
        /// <summary>
        /// Reads the contents of the given file as bytes.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">Path.</param>
        public static async Task<byte[]> ReadFileBytesAsync(this IFileOperationsExecuter agent, string path)
        {
            using (var stream = await agent.OpenFileAsync(path, FileMode.Open, FileAccess.Read))
            {
                var buffer = new byte[stream.Length];
                int read, total = 0;
                while (total < buffer.Length && (read = await stream.ReadAsync(buffer, total, buffer.Length - total)) > 0)
                    total += read;
                return buffer;
            }
        }
        /// <summary>
        /// Write all bytes to the given file.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">Path.</param>
        /// <param name="bytes">Bytes.</param>
        public static void WriteFileBytes(this IFileOperationsExecuter agent, string path, byte[] bytes)
        {
            WriteFileBytesAsync(agent, path, bytes).WaitAndUnwrapExceptions();
        }
        /// <summary>
        /// Writes the bytes to the give file.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">Path.</param>
        /// <param name="bytes">Bytes.</param>
        public static async Task WriteFileBytesAsync(this IFileOperationsExecuter agent, string path, byte[] bytes)
        {
            using (var stream = await agent.OpenFileAsync(path, FileMode.Create, FileAccess.Write))
                await stream.WriteAsync(bytes, 0, bytes.Length);
        }
        /// <summary>
        /// Opens the file, reads all contents using UTF8 encoding, and closes the file.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">Path of the file to read.</param>
        /// <returns>The contents of the file.</returns>
        public static string ReadAllText(this IFileOperationsExecuter agent, string path)
        {
            return ReadAllTextAsync(agent, path).Result();
        }
        /// <summary>
        /// Read all text from the given file using the given encoding.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">Path.</param>
        /// <param name="encoding">Encoding.</param>
        public static string ReadAllText(this IFileOperationsExecuter agent, string path, Encoding encoding)
        {
            return ReadAllTextAsync(agent, path, encoding).Result();
        }
        /// <summary>
        /// Opens the file, reads all contents using UTF8 encoding, and closes the file.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">Path of the file to read.</param>
        /// <returns>The contents of the file.</returns>
        public static Task<string> ReadAllTextAsync(this IFileOperationsExecuter agent, string path)
        {
            return ReadAllTextAsync(agent, path, PrivobexLib.UTF8Encoding);
        }
        /// <summary>
        /// Opens the file, reads all contents using the specified encoding, and closes the file.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">Path of the file to read.</param>
        /// <param name="encoding">Encoding.</param>
        /// <returns>The contents of the file.</returns>
        public static async Task<string> ReadAllTextAsync(this IFileOperationsExecuter agent, string path, Encoding encoding)
        {
            using (var sourceStream = await agent.OpenFileAsync(path, FileMode.Open, FileAccess.Read).ConfigureAwait(false))
            using (var reader = new StreamReader(sourceStream, encoding))
                return await reader.ReadToEndAsync().ConfigureAwait(false);
        }
        /// <summary>
        /// Opens a file and reads the lines inside of it into an IEnumerable.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">The path of the file to read.</param>
        public static IEnumerable<string> ReadAllLines(this IFileOperationsExecuter agent, string path)
        {
            return ReadAllLines(agent, path, PrivobexLib.UTF8Encoding);
        }
        /// <summary>
        /// Opens a file and reads the lines inside of it into an IEnumerable.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">The path of the file to read.</param>
        /// <param name="encoding">Encoding.</param>
        public static IEnumerable<string> ReadAllLines(this IFileOperationsExecuter agent, string path, Encoding encoding)
        {
            return ReadAllLinesAsync(agent, path, encoding).Result();
        }
        /// <summary>
        /// Opens a file and reads the lines inside of it into an IEnumerable.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">The path of the file to read.</param>
        public static Task<IEnumerable<string>> ReadAllLinesAsync(this IFileOperationsExecuter agent, string path)
        {
            return ReadAllLinesAsync(agent, path, PrivobexLib.UTF8Encoding);
        }
        /// <summary>
        /// Opens a file and reads the lines inside of it into an IEnumerable.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">The path of the file to read.</param>
        /// <param name="encoding">Encoding.</param>
        public static async Task<IEnumerable<string>> ReadAllLinesAsync(this IFileOperationsExecuter agent, string path, Encoding encoding)
        {
            using (var sourceStream = await agent.OpenFileAsync(path, FileMode.Open, FileAccess.Read))
            {
                var bufferStream = new MemoryStream((int)sourceStream.Length);
                await sourceStream.CopyToAsync(bufferStream);
                return new LineBuffer(new StreamReader(bufferStream, encoding));
            }
        }
        /// <summary>
        /// Creates a new file, writes the specified string to the file using UTF8 without a BOM,
        /// and then closes the file.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">The file to write to.</param>
        /// <param name="contents">The string to write to the file.</param>
        public static void WriteAllText(this IFileOperationsExecuter agent, string path, string contents)
        {
            WriteAllText(agent, path, contents, new UTF8Encoding(false));
        }
        /// <summary>
        /// Creates a new file, writes the specified string to the file using the specified encoding,
        /// and then closes the file.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">The file to write to.</param>
        /// <param name="contents">The string to write to the file.</param>
        /// <param name="encoding">The encoding to use when writing via the specified stream.</param>
        public static void WriteAllText(this IFileOperationsExecuter agent, string path, string contents, Encoding encoding)
        {
            using (var writer = new StreamWriter(agent.OpenFile(path, FileMode.Create, FileAccess.Write), encoding))
                writer.Write(contents);
        }
        /// <summary>
        /// Creates a new file, writes the specified string to the file using UTF8 without a BOM,
        /// and then closes the file.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">The file to write to.</param>
        /// <param name="contents">The string to write to the file.</param>
        public static Task WriteAllTextAsync(this IFileOperationsExecuter agent, string path, string contents)
        {
            return WriteAllTextAsync(agent, path, contents, PrivobexLib.UTF8Encoding);
        }
        /// <summary>
        /// Creates a new file, writes the specified string to the file using the specified encoding,
        /// and then closes the file.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">The file to write to.</param>
        /// <param name="contents">The string to write to the file.</param>
        /// <param name="encoding">The encoding to use when writing via the specified stream.</param>
        public static async Task WriteAllTextAsync(this IFileOperationsExecuter agent, string path, string contents, Encoding encoding)
        {
            using (var stream = await agent.OpenFileAsync(path, FileMode.Create, FileAccess.Write))
            using (var writer = new StreamWriter(stream, encoding))
                await writer.WriteAsync(contents);
        }
        /// <summary>
        /// Opens a file, appends the specified string to the file using UTF8, and then closes the file. If the file
        /// does not exist, this method creates a file, writes the specified string to the file, then closes the file.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">The file to append the specified string to.</param>
        /// <param name="contents">The string to append to the file.</param>
        public static void AppendAllText(this IFileOperationsExecuter agent, string path, string contents)
        {
            AppendAllText(agent, path, contents, new UTF8Encoding(false));
        }
        /// <summary>
        /// Opens a file, appends the specified string to the file using the specified encoding, and then closes the
        /// file. If the file does not exist, this method creates a file, writes the specified string to the file,
        /// then closes the file.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">The file to append the specified string to.</param>
        /// <param name="contents">The string to append to the file.</param>
        /// <param name="encoding">The character encoding to use.</param>
        public static void AppendAllText(this IFileOperationsExecuter agent, string path, string contents, Encoding encoding)
        {
            using (var writer = new StreamWriter(agent.OpenFile(path, FileMode.Append, FileAccess.Write), encoding))
                writer.Write(contents);
        }
        /// <summary>
        /// Opens a file, appends the specified string to the file using the UTF-8 encoding, and then closes the
        /// file. If the file does not exist, this method creates a file, writes the specified string to the file,
        /// then closes the file.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">The file to append the specified string to.</param>
        /// <param name="contents">The string to append to the file.</param>
        public static Task AppendAllTextAsync(this IFileOperationsExecuter agent, string path, string contents)
        {
            return AppendAllTextAsync(agent, path, contents, PrivobexLib.UTF8Encoding);
        }
        /// <summary>
        /// Opens a file, appends the specified string to the file using using the specified encoding, and then closes
        /// the file. If the file does not exist, this method creates a file, writes the specified string to the file,
        /// then closes the file.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">The file to append the specified string to.</param>
        /// <param name="contents">The string to append to the file.</param>
        /// <param name="encoding">The character encoding to use.</param>
        public static async Task AppendAllTextAsync(this IFileOperationsExecuter agent, string path, string contents, Encoding encoding)
        {
            using (var stream = await agent.OpenFileAsync(path, FileMode.Append, FileAccess.Write).ConfigureAwait(false))
            using (var writer = new StreamWriter(stream, encoding))
                await writer.WriteAsync(contents).ConfigureAwait(false);
        }
        /// <summary>
        /// Add's the given file attributes to the given file.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">Path.</param>
        /// <param name="attributes">Attributes.</param>
        public static void AddAttributes(this IFileOperationsExecuter agent, string path, FileAttributes attributes)
        {
            AddAttributesAsync(agent, path, attributes).WaitAndUnwrapExceptions();
        }
        /// <summary>
        /// Add's the given file attributes to the given file.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">Path.</param>
        /// <param name="attributes">Attributes.</param>
        public static async Task AddAttributesAsync(this IFileOperationsExecuter agent, string path, FileAttributes attributes)
        {
            var existingAttributes = await agent.GetAttributesAsync(path);
            if ((existingAttributes & attributes) != attributes)
                await agent.SetAttributesAsync(path, existingAttributes | attributes);
        }
        /// <summary>
        /// Removes the given file attributes from the given file.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">Path.</param>
        /// <param name="attributes">Attributes.</param>
        public static void RemoveAttributes(this IFileOperationsExecuter agent, string path, FileAttributes attributes)
        {
            RemoveAttributesAsync(agent, path, attributes).WaitAndUnwrapExceptions();
        }
        /// <summary>
        /// Removes the given file attributes from the given file.
        /// </summary>
        /// <param name="agent">Agent.</param>
        /// <param name="path">Path.</param>
        /// <param name="attributes">Attributes.</param>
        public static async Task RemoveAttributesAsync(this IFileOperationsExecuter agent, string path, FileAttributes attributes)
        {
            var existingAttributes = await agent.GetAttributesAsync(path);
            if ((existingAttributes & attributes) != 0)
                await agent.SetAttributesAsync(path, existingAttributes & ~attributes);
        }

        private sealed class LineBuffer : IEnumerable<string>
        {
            private StreamReader reader;

            public LineBuffer(StreamReader reader)
            {
                this.reader = reader;
            }

            public IEnumerator<string> GetEnumerator()
            {
                this.reader.BaseStream.Position = 0;
                this.reader.DiscardBufferedData();

                var line = this.reader.ReadLine();
                while (line != null)
                {
                    yield return line;
                    line = this.reader.ReadLine();
                }
            }
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return this.GetEnumerator();
            }
        }
    }
}
