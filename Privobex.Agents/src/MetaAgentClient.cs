using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using Privobex.Agents.Commands;

namespace Privobex.Agents
{
    [Undisclosed]
    public sealed class MetaAgentClient : PrivobexAgentClientBase
    {
        public MetaAgentClient(AgentEndpoint endpoint)
            : base(AgentType.Meta, endpoint)
        {
        }

        public async Task UpdateAgentAsync(AgentType agentType, IEnumerable<string> assemblyFileNames, IEnumerable<string> updatedExtensionFileNames, IEnumerable<string> deletedExtensionNames)
        {
            var assemblies = new List<UpdateAgentCommand.UpdateFile>();
            foreach (var assemblyFileName in assemblyFileNames)
            {
                using (var sourceFileStream = File.OpenRead(assemblyFileName))
                {
                    var targetStream = new MemoryStream();

                    using (var gzipStream = new GZipStream(targetStream, CompressionMode.Compress, true))
                    {
                        await sourceFileStream.CopyToAsync(gzipStream).ConfigureAwait(false);
                    }

                    targetStream.Position = 0;

                    assemblies.Add(new UpdateAgentCommand.UpdateFile(Path.GetFileName(assemblyFileName), File.GetLastWriteTimeUtc(assemblyFileName), targetStream));
                }
            }

            var extensions = new List<UpdateAgentCommand.UpdateFile>();
            foreach (var extensionFileName in updatedExtensionFileNames)
            {
                extensions.Add(new UpdateAgentCommand.UpdateFile(Path.GetFileName(extensionFileName), File.GetLastWriteTimeUtc(extensionFileName), File.OpenRead(extensionFileName)));
            }
            foreach (var extensionName in deletedExtensionNames)
            {
                extensions.Add(new UpdateAgentCommand.UpdateFile(extensionName, DateTime.UtcNow, null));
            }

            await this.ExecuteCommandAsync(
                new UpdateAgentCommand
                {
                    AgentType = agentType,
                    Assemblies = assemblies.ToArray(),
                    Extensions = extensions.ToArray()
                }
            ).ConfigureAwait(false);
        }
    }
}
