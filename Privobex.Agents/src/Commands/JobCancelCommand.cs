using System;
using System.IO;
using System.Threading.Tasks;

namespace Privobex.Agents.Commands
{
    /// <summary>
    /// Cancels the running <see cref="JobStartCommand"/> whose command id is JobId.
    /// </summary>
    [AgentCommand(31)]
    internal sealed class JobCancelCommand : AgentCommand
    {
        public Guid JobId { get; set; }
        /// <summary>
        /// The dispatcher that runs the job; the agent sets it before running this command.
        /// </summary>
        internal AgentCommandDispatcher Dispatcher { get; set; }

        public override Task ExecuteAsync()
        {
            this.Dispatcher?.CancelCommand(this.JobId);
            return Task.FromResult<object>(null);
        }

        protected override void Serialize(Stream stream)
        {
            stream.Write(this.JobId.ToByteArray(), 0, 16);
        }
        protected override void Deserialize(Stream stream)
        {
            this.JobId = new Guid(new BinaryReader(stream).ReadBytes(16));
        }
    }
}
