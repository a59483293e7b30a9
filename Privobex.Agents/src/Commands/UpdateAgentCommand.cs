/*
 * Moves a set of agent files from the sender to the meta agent and lays them down on disk.
 * Serialize and Deserialize share one layout: an agent-type byte, then the assembly list, then the
 * extension list. Each list is an Int32 count, and each file in it is a name, a binary-encoded
 * modified time and a has-data flag. When the flag is set, an Int32 length and the raw bytes
 * follow. ExecuteAsync then writes each assembly into the binaries folder, and writes or deletes
 * each extension, through WriteFile.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading.Tasks;
using Privobex.IO;

namespace Privobex.Agents.Commands
{
    /// <summary>
    /// Sent to the meta agent: writes the hosted agent's assemblies (gzip-compressed on the wire) into the Otter
    /// scope's binaries folder, and its extensions into the extensions folder, where an extension without data
    /// is deleted. Each written file gets the modified time it was sent with.
    /// </summary>
    [AgentCommand(50)]
    internal sealed class UpdateAgentCommand : AgentCommand
    {
        public AgentType AgentType { get; set; }
        public UpdateFile[] Assemblies { get; set; }
        public UpdateFile[] Extensions { get; set; }

        public override Task ExecuteAsync()
        {
            var scope = AgentConfig.Otter;
            // Both paths come from the Otter scope of the configuration. The check runs before any
            // folder is created, so a missing setting leaves the disk untouched.
            if (string.IsNullOrEmpty(scope.BinariesPath) || string.IsNullOrEmpty(scope.ExtensionsPath))
                throw new InvalidOperationException("Otter.RootPath is not set in the agent's configuration.");

            DirectoryEx.Create(scope.BinariesPath);
            foreach (var assembly in this.Assemblies)
            {
                // The sender's assembly streams must already hold gzip data, since Serialize
                // copies them unchanged and only this step inflates them. Unlike an extension, an
                // assembly without data is not read as a delete.
                using (var gzip = new GZipStream(assembly.Data, CompressionMode.Decompress))
                    WriteFile(Path.Combine(scope.BinariesPath, assembly.Name), gzip, assembly.ModifiedTime);
            }

            DirectoryEx.Create(scope.ExtensionsPath);
            foreach (var extension in this.Extensions)
            {
                var path = Path.Combine(scope.ExtensionsPath, extension.Name);
                if (extension.Data == null)
                    FileEx.Delete(path);
                else
                    WriteFile(path, extension.Data, extension.ModifiedTime);
            }

            return Task.FromResult<object>(null);
        }

        protected override void Serialize(Stream stream)
        {
            var writer = new BinaryWriter(stream, Encoding.UTF8);
            writer.Write((byte)this.AgentType);
            foreach (var files in new[] { this.Assemblies, this.Extensions })
            {
                writer.Write(files.Length);
                foreach (var file in files)
                {
                    writer.Write(file.Name);
                    writer.Write(file.ModifiedTime.ToBinary());
                    writer.Write(file.Data != null);
                    if (file.Data != null)
                    {
                        var data = new MemoryStream();
                        // Serialize takes ownership of each data stream and disposes it once
                        // copied, so serializing the same command a second time would read from
                        // closed streams.
                        using (file.Data)
                            file.Data.CopyTo(data);
                        writer.Write((int)data.Length);
                        // GetBuffer returns the whole internal array, which can be longer than the
                        // data. Only the first Length bytes are written, matching the length
                        // prefix that ReadFiles reads back.
                        writer.Write(data.GetBuffer(), 0, (int)data.Length);
                    }
                }
            }
        }
        protected override void Deserialize(Stream stream)
        {
            var reader = new BinaryReader(stream, Encoding.UTF8);
            this.AgentType = (AgentType)reader.ReadByte();
            this.Assemblies = ReadFiles(reader);
            this.Extensions = ReadFiles(reader);
        }

        private static UpdateFile[] ReadFiles(BinaryReader reader)
        {
            var files = new UpdateFile[reader.ReadInt32()];
            for (int i = 0; i < files.Length; i++)
            {
                // Only the final segment of the sent name is kept, so a name such as "lib/x.dll"
                // becomes "x.dll" and lands directly in the target folder.
                var name = Path.GetFileName(reader.ReadString());
                var modified = DateTime.FromBinary(reader.ReadInt64());
                var data = reader.ReadBoolean() ? new MemoryStream(reader.ReadBytes(reader.ReadInt32())) : null;
                files[i] = new UpdateFile(name, modified, data);
            }
            return files;
        }
        private static void WriteFile(string path, Stream data, DateTime modifiedTime)
        {
            using (var target = FileEx.Open(path, FileMode.Create, FileAccess.Write, FileShare.None))
                data.CopyTo(target);
            // This runs after the using block has closed the file, so writing the contents cannot
            // move the stamped time afterwards.
            File.SetLastWriteTimeUtc(path, modifiedTime);
        }

        /// <summary>
        /// A file to update: its name, modified time (UTC) and contents; no contents means delete it.
        /// </summary>
        public sealed class UpdateFile
        {
            public UpdateFile(string name, DateTime modifiedTime, Stream data)
            {
                this.Name = name;
                this.ModifiedTime = modifiedTime;
                this.Data = data;
            }

            public string Name { get; }
            public DateTime ModifiedTime { get; }
            public Stream Data { get; }
        }
    }
}
