using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Privobex.Agents.Commands
{
    /// <summary>
    /// Runs a <see cref="RemoteJob"/> on the agent. The job travels as its type name and its own serialization;
    /// what it logs or posts while it runs goes back as command data, and its result through its own response
    /// serialization. <see cref="JobCancelCommand"/> cancels it.
    /// </summary>
    [AgentCommand(30)]
    internal sealed class JobStartCommand : AgentCommand<object>
    {
        private readonly CancellationTokenSource cancellationSource = new CancellationTokenSource();

        public RemoteJob Job { get; set; }

        public override void Cancel() => this.cancellationSource.Cancel();

        public override async Task<object> GetResponseAsync()
        {
            this.Job.PostData = this.PostData;
            using (this.Job)
                return await this.Job.ExecuteAsync(this.cancellationSource.Token).ConfigureAwait(false);
        }

        protected override void Serialize(Stream stream)
        {
            var type = this.Job.GetType();
            new BinaryWriter(stream, Encoding.UTF8).Write(type.FullName + ", " + type.Assembly.GetName().Name);
            this.Job.Serialize(stream);
        }
        protected override void Deserialize(Stream stream)
        {
            var type = Type.GetType(new BinaryReader(stream, Encoding.UTF8).ReadString(), true);
            this.Job = (RemoteJob)SlimActivator.CreateInstance(type);
            this.Job.Deserialize(stream);
        }
        public override void SerializeResponse(Stream stream, object result) => this.Job.SerializeResponse(stream, result);
        public override object DeserializeResponse(Stream stream) => this.Job.DeserializeResponse(stream);
    }
}
