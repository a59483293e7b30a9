/*
 * Base job that carries an operation to an agent and runs it there. The request is written as the
 * working directory and the simulation flag through a BinaryWriter, followed by the operation
 * through a BinaryFormatter on the same stream, and Deserialize reads them back in that order.
 * Results travel through SlimBinaryFormatter instead. On the agent, ExecuteAsync relays the
 * operation's log messages to the job and passes a Context holding the token, flag and directory
 * to the subclass's ExecuteAsync.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Privobex.Agents;
using Privobex.Diagnostics;
using Privobex.IO;
using Privobex.Serialization;

namespace Privobex.Otter.Extensibility.Operations
{
    internal abstract class RemoteOperationJob : RemoteJob
    {
        public Operation Operation { get; set; }
        public string WorkingDirectory { get; set; }
        public bool Simulation { get; set; }

        public sealed override Task<object> ExecuteAsync(CancellationToken cancellationToken)
        {
            // Messages that the operation logs on the agent are re-logged by the job, and the
            // local operation picks them up through MessageLogged.
            this.Operation.MessageLogged += (s, e) => this.Log(e.Level, e.Message);

            var context = new Context(cancellationToken, this.Simulation, this.WorkingDirectory);
            return this.ExecuteAsync(context);
        }
        public sealed override void Serialize(Stream stream)
        {
            var writer = new BinaryWriter(stream, PrivobexLib.UTF8Encoding);
            // BinaryWriter.Write(string) throws on null, so WorkingDirectory has to be set before
            // the job is serialized.
            writer.Write(this.WorkingDirectory);
            writer.Write(this.Simulation);

            // Fields marked NonSerialized, such as isRemote, are left out of the graph and arrive
            // with their default values.
            new BinaryFormatter().Serialize(stream, this.Operation);
        }
        public sealed override void Deserialize(Stream stream)
        {
            var reader = new BinaryReader(stream, PrivobexLib.UTF8Encoding);
            // The fields must be read in the order Serialize wrote them: the string, then the
            // bool, then the operation graph.
            this.WorkingDirectory = reader.ReadString();
            this.Simulation = reader.ReadBoolean();

            this.Operation = (Operation)new BinaryFormatter().Deserialize(stream);
        }
        public sealed override void SerializeResponse(Stream stream, object result)
        {
            SlimBinaryFormatter.Serialize(result, stream);
        }
        public sealed override object DeserializeResponse(Stream stream)
        {
            return SlimBinaryFormatter.Deserialize(stream);
        }

        protected abstract Task<object> ExecuteAsync(IRemoteOperationExecutionContext context);

        private sealed class Context : IRemoteOperationExecutionContext
        {
            public Context(CancellationToken cancellationToken, bool simulation, string workingDirectory)
            {
                this.CancellationToken = cancellationToken;
                this.Simulation = simulation;
                this.WorkingDirectory = workingDirectory;
            }

            public CancellationToken CancellationToken { get; }
            public bool Simulation { get; }
            public string WorkingDirectory { get; }

            public string ResolvePath(string path)
            {
                // A null or empty path resolves to the working directory itself. Any other path is
                // combined with the working directory and made canonical.
                if (string.IsNullOrEmpty(path))
                    return this.WorkingDirectory;
                else
                    return PathEx.MakeCanonical(PathEx.Combine(this.WorkingDirectory, path));
            }
        }
    }
}
