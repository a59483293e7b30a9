/*
 * Sends a file id as its 16 raw bytes; on the agent, RemoteFileHost closes that file, and the
 * command produces no response data of its own.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace Privobex.Agents.Commands
{
    /// <summary>
    /// Closes a file that <see cref="FileOpenCommand"/> opened.
    /// </summary>
    [AgentCommand(24)]
    internal sealed class FileCloseCommand : AgentCommand
    {
        public Guid FileId { get; set; }

        public override Task ExecuteAsync()
        {
            RemoteFileHost.CloseFile(this.FileId);
            // Completes synchronously; the file is already closed when the task is returned.
            return Task.FromResult<object>(null);
        }

        protected override void Serialize(Stream stream)
        {
            stream.Write(this.FileId.ToByteArray(), 0, 16);
        }
        protected override void Deserialize(Stream stream)
        {
            this.FileId = new Guid(new BinaryReader(stream).ReadBytes(16));
        }
    }
}
