/*
 * Executes against a given response stream and deserializes a response from a stream.
 */
using System.IO;
using System.Threading.Tasks;

namespace Privobex.Agents
{
    internal interface IAgentCommandWithResponse
    {
        Task ExecuteAsync(Stream responseStream);
        object DeserializeResponse(Stream stream);
    }
}
