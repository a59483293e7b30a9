using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Privobex.Agents;
using Privobex.Diagnostics;

namespace Privobex.Tests.Agents
{
    /// <summary>
    /// A job that logs its text, then returns it upper-cased; with Wait set it waits until cancelled.
    /// </summary>
    public sealed class TestJob : RemoteJob
    {
        public string Text { get; set; }
        public bool Wait { get; set; }

        public override async Task<object> ExecuteAsync(CancellationToken cancellationToken)
        {
            this.Log(MessageLevel.Warning, "got " + this.Text);
            if (this.Wait)
                await Task.Delay(Timeout.Infinite, cancellationToken);
            return this.Text.ToUpperInvariant();
        }

        public override void Serialize(Stream stream)
        {
            var writer = new BinaryWriter(stream);
            writer.Write(this.Text);
            writer.Write(this.Wait);
        }
        public override void Deserialize(Stream stream)
        {
            var reader = new BinaryReader(stream);
            this.Text = reader.ReadString();
            this.Wait = reader.ReadBoolean();
        }
        /// <summary>A method for the agent to invoke: the text and the id of the process that ran it.</summary>
        public static string WhereAmI(string text) => text + "@" + System.Diagnostics.Process.GetCurrentProcess().Id;

        public override void SerializeResponse(Stream stream, object result) => new BinaryWriter(stream).Write((string)result);
        public override object DeserializeResponse(Stream stream) => new BinaryReader(stream).ReadString();
    }
}
