/*
 * Reports which assemblies and extension files the hosted agent has by listing two configured
 * folders. GetResponseAsync reads the assembly name of each .dll and .exe in the binaries folder.
 * It also takes the name, size and UTC write time of every file in the extensions folder. A folder
 * that is missing or unset gives an empty list. The response sends both as counted lists, which
 * DeserializeResponse rebuilds in the same order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace Privobex.Agents.Commands
{
    /// <summary>
    /// Gives the hosted agent's status: the assemblies in the Otter scope's binaries folder and the files in its
    /// extensions folder.
    /// </summary>
    [AgentCommand(40)]
    internal sealed class GetStatusCommand : AgentCommand<HostedAgentStatus>
    {
        public override Task<HostedAgentStatus> GetResponseAsync()
        {
            var assemblies = new List<AssemblyName>();
            // The extension comparison is case-sensitive, so a file ending in .DLL is not listed.
            foreach (var file in ListFiles(AgentConfig.Otter.BinariesPath).Where(f => f.Extension == ".dll" || f.Extension == ".exe"))
            {
                // Files that are not .NET assemblies throw BadImageFormatException and are
                // skipped; other errors, such as an unreadable file, escape and fail the command.
                try { assemblies.Add(AssemblyName.GetAssemblyName(file.FullName)); }
                catch (BadImageFormatException) { }
            }

            // Every file in the folder counts as an extension, whatever its file extension;
            // subfolders are not searched.
            var extensions = ListFiles(AgentConfig.Otter.ExtensionsPath)
                .Select(f => new AgentExtensionInfo(f.Name, f.Length, f.LastWriteTimeUtc))
                .ToList();

            return Task.FromResult(new HostedAgentStatus(assemblies, extensions));
        }

        /// <summary>
        /// The request carries no data.
        /// </summary>
        protected override void Serialize(Stream stream)
        {
        }
        protected override void Deserialize(Stream stream)
        {
        }
        public override void SerializeResponse(Stream stream, HostedAgentStatus result)
        {
            var writer = new BinaryWriter(stream, Encoding.UTF8);
            writer.Write(result.Assemblies.Count);
            foreach (var a in result.Assemblies)
                writer.Write(a.FullName);
            writer.Write(result.Extensions.Count);
            foreach (var e in result.Extensions)
            {
                writer.Write(e.Name);
                writer.Write(e.Size);
                // The time goes as ticks and is read back with UTC kind, matching
                // LastWriteTimeUtc.
                writer.Write(e.ModifiedTime.Ticks);
            }
        }
        public override HostedAgentStatus DeserializeResponse(Stream stream)
        {
            var reader = new BinaryReader(stream, Encoding.UTF8);
            var assemblies = new AssemblyName[reader.ReadInt32()];
            for (int i = 0; i < assemblies.Length; i++)
                assemblies[i] = new AssemblyName(reader.ReadString());
            var extensions = new AgentExtensionInfo[reader.ReadInt32()];
            for (int i = 0; i < extensions.Length; i++)
                extensions[i] = new AgentExtensionInfo(reader.ReadString(), reader.ReadInt64(), new DateTime(reader.ReadInt64(), DateTimeKind.Utc));

            return new HostedAgentStatus(assemblies, extensions);
        }

        private static IEnumerable<FileInfo> ListFiles(string path)
        {
            // An unset or missing folder gives an empty list instead of an error.
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
                return Enumerable.Empty<FileInfo>();
            return new DirectoryInfo(path).GetFiles();
        }
    }
}
