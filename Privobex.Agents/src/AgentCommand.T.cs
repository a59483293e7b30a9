/*
 * Adds a typed response to agent commands. GetResponseAsync produces the value, and the explicit
 * IAgentCommandWithResponse members let a caller that only knows the interface write that value to
 * a stream or read it back as an object.
 */
using System.IO;
using System.Threading.Tasks;

namespace Privobex.Agents
{
    internal abstract class AgentCommand<TResponse> : AgentCommand, IAgentCommandWithResponse
    {
        public sealed override Task ExecuteAsync()
        {
            return this.GetResponseAsync();
        }
        async Task IAgentCommandWithResponse.ExecuteAsync(Stream responseStream)
        {
            var result = await this.GetResponseAsync().ConfigureAwait(false);
            try
            {
                this.SerializeResponse(responseStream, result);
            }
            catch (System.Exception ex)
            {
                // Only a failure while writing the result is wrapped as a serialization error. A
                // fault from GetResponseAsync is awaited before the try, so it propagates
                // unchanged.
                throw new AgentConnectionException(AgentConnectionError.SerializationError, ex);
            }
        }
        object IAgentCommandWithResponse.DeserializeResponse(Stream stream)
        {
            return this.DeserializeResponse(stream);
        }

        public abstract void SerializeResponse(Stream stream, TResponse result);
        public abstract TResponse DeserializeResponse(Stream stream);
        public abstract Task<TResponse> GetResponseAsync();
    }
}
