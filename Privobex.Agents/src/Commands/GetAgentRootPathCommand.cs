using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace Privobex.Agents.Commands
{
    /// <summary>
    /// Gives the agent's root path: the Otter scope's RootPath setting, or the agent program's folder if it is
    /// not set or empty.
    /// </summary>
    [AgentCommand(41)]
    internal sealed class GetAgentRootPathCommand : AgentCommand<string>
    {
        public AgentType AgentType { get; set; }

        public override Task<string> GetResponseAsync()
        {
            var rootPath = AgentConfig.Otter.RootPath;
            return Task.FromResult(string.IsNullOrEmpty(rootPath) ? System.AppDomain.CurrentDomain.BaseDirectory : rootPath);
        }

        protected override void Serialize(Stream stream) => stream.WriteByte((byte)this.AgentType);
        protected override void Deserialize(Stream stream) => this.AgentType = (AgentType)stream.ReadByte();
        public override void SerializeResponse(Stream stream, string result) => new BinaryWriter(stream, Encoding.UTF8).Write(result);
        public override string DeserializeResponse(Stream stream) => new BinaryReader(stream, Encoding.UTF8).ReadString();
    }
}
