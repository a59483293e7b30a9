using System.Collections.Generic;
using Privobex.Serialization;

namespace Privobex.Otter.Extensibility.ServerHosts
{
    /// <summary>
    /// Represents a host that provides a list of hosted servers.
    /// </summary>
    [SlimSerializable]
    public abstract class ServerHost
    {
        /// <summary>
        /// Implementations list every server this host manages, each with its identifier and
        /// current state.
        /// </summary>
        public abstract IEnumerable<HostedServer> GetServers();
    }
}
