using System;
using System.Linq;
using System.Threading.Tasks;
using Privobex.Documentation;
using Privobex.Otter.Data;
using Privobex.Otter.Data.Tables;
using Privobex.Serialization;

namespace Privobex.Otter.Extensibility.Agents
{
    /// <summary>
    /// Encapsulates a mechanism by which Otter communicates with a server.
    /// </summary>
    [SlimSerializable]
    public abstract class OtterAgent : IDisposable
    {
        /// <summary>
        /// Initializes a new instance of the OtterAgent class.
        /// </summary>
        protected OtterAgent()
        {
        }
        /// <summary>
        /// Initializes a new instance of the OtterAgent class.
        /// </summary>
        /// <param name="simulated">True if actions should be simulated.</param>
        protected OtterAgent(bool simulated)
        {
            this.Simulated = simulated;
        }

        /// <summary>
        /// Gets whether agent actions should only be simulated.
        /// </summary>
        public bool Simulated { get; private set; }

        /// <summary>
        /// Attempts to query the agent for a service that implements the specified type.
        /// </summary>
        /// <typeparam name="TService">The type of service to query for.</typeparam>
        /// <returns>A service that implements the requested type, or null if the service was not found.</returns>
        public TService TryGetService<TService>()
            where TService : class
        {
            return this.GetAgentServiceInternal<TService>();
        }

        /// <summary>
        /// Attempts to query the agent for a service that implements the specified type.
        /// </summary>
        /// <typeparam name="TService">The type of service to query for.</typeparam>
        /// <returns>A service that implements the requested type, or null if the service was not found.</returns>
        public Task<TService> TryGetServiceAsync<TService>()
            where TService : class
        {
            return Task.FromResult(this.TryGetService<TService>());
        }

        /// <summary>
        /// Queries the agent for a service that implements the specified type.
        /// </summary>
        /// <typeparam name="TService">The type of service to query for.</typeparam>
        /// <returns>A service that implements the requested type.</returns>
        /// <exception cref="NotSupportedException">Service of the specified type is not supported by the agent.</exception>
        public TService GetService<TService>()
            where TService : class
        {
            var service = this.GetAgentServiceInternal<TService>();
            if (service == null) throw new NotSupportedException(string.Format("The {0} agent does not support the {1} interface.", this.GetType().Name, typeof(TService).Name));

            return service;
        }

        /// <summary>
        /// Queries the agent for a service that implements the specified type.
        /// </summary>
        /// <typeparam name="TService">The type of service to query for.</typeparam>
        /// <returns>A service that implements the requested type.</returns>
        /// <exception cref="NotSupportedException">Service of the specified type is not supported by the agent.</exception>
        public Task<TService> GetServiceAsync<TService>()
            where TService : class
        {
            return Task.FromResult(this.GetService<TService>());
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gets agent for specified server.
        /// </summary>
        /// <param name="serverId">Id of the server that the agent should communicate with.</param>
        /// <returns>Agent for specified server.</returns>
        [Undisclosed, Obsolete("Use Create Method instead", true), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static OtterAgent GetAgent(int serverId)
        {
            return Create(serverId, false);
        }
        /// <summary>
        /// Gets agent for specified server.
        /// </summary>
        /// <param name="serverId">Id of the server that the agent should communicate with.</param>
        /// <param name="simulated">True if actions should be simulated.</param>
        /// <returns>Agent for specified server.</returns>
        [Undisclosed, Obsolete("Use Create Method instead", true), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static OtterAgent GetAgent(int serverId, bool simulated)
        {
            return Create(serverId, simulated);
        }
        /// <summary>
        /// Gets agent for server with specifed name.
        /// </summary>
        /// <param name="serverName">Name of the server.</param>
        /// <param name="simulated">True if actions should be simulated.</param>
        /// <returns>Agent for specified server.</returns>
        [Undisclosed, Obsolete("Use Create Method instead", true), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static OtterAgent GetAgent(string serverName, bool simulated)
        {
            return Create(serverName, simulated);
        }

        /// <summary>
        /// Creates agent for server with specifed name.
        /// </summary>
        /// <param name="serverName">Name of the server.</param>
        /// <returns>Agent for specified server.</returns>
        public static OtterAgent Create(string serverName)
        {
            return Create(serverName, false);
        }
        /// <summary>
        /// Creates agent for server with specifed name.
        /// </summary>
        /// <param name="serverName">Name of the server.</param>
        /// <param name="simulated">True if actions should be simulated.</param>
        /// <returns>Agent for specified server.</returns>
        public static OtterAgent Create(string serverName, bool simulated)
        {
            if (string.IsNullOrEmpty(serverName)) throw new ArgumentNullException(nameof(serverName));

            var info = DB.Servers_GetServers().Where(s => string.Equals(s.Server_Name, serverName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
            return Create(info, simulated);
        }
        /// <summary>
        /// Creates agent for specified server.
        /// </summary>
        /// <param name="serverId">Id of the server for which to retrieve an agent.</param>
        /// <returns>Agent for specified server.</returns>
        public static OtterAgent Create(int serverId)
        {
            return Create(serverId, false);
        }
        /// <summary>
        /// Creates agent for specified server.
        /// </summary>
        /// <param name="serverId">Id of the server for which to retrieve an agent.</param>
        /// <param name="simulated">True if actions should be simulated.</param>
        /// <returns>Agent for specified server.</returns>
        public static OtterAgent Create(int serverId, bool simulated)
        {
            var info = DB.Servers_GetServer(serverId).Servers_Extended.FirstOrDefault();
            if (info == null)
                throw new InvalidOperationException($"Server (ID={serverId}) does not exist.");

            return Create(info, simulated);
        }
        /// <summary>
        /// Creates an agent with the specified agent metadata.
        /// </summary>
        /// <param name="serverInfo">Server Agent metadata.</param>
        /// <returns>Instance of the agent with the specifed metadata.</returns>
        public static OtterAgent Create(Servers_Extended serverInfo)
        {
            return Create(serverInfo, false);
        }
        /// <summary>
        /// Creates an agent with the specified agent metadata.
        /// </summary>
        /// <param name="serverInfo">Server Agent metadata.</param>
        /// <param name="simulated">True if actions should be simulated.</param>
        /// <returns>Instance of the agent with the specifed metadata.</returns>
        public static OtterAgent Create(Servers_Extended serverInfo, bool simulated)
        {
            if (serverInfo == null) throw new ArgumentNullException(nameof(serverInfo));

            var agent = (OtterAgent)Persistence.DeserializeFromPersistedObjectXml(serverInfo.Agent_Configuration);
            if (agent != null)
                agent.Simulated = simulated;
            return agent;
        }

        /// <summary>
        /// Returns a rich description of the agent.
        /// </summary>
        /// <returns>Rich description of the agent.</returns>
        public abstract RichDescription GetDescription();

        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Queries the agent for a service that implements the specified type.
        /// </summary>
        /// <typeparam name="TService">The type of service to query for.</typeparam>
        /// <returns>A service that implements the requested type, or null if the service was not found.</returns>
        protected abstract TService GetAgentServiceInternal<TService>()
            where TService : class;
    }
}
