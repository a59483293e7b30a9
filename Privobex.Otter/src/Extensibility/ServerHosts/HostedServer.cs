/*
 * Immutable records for a server reported by a host: a HostedServer holds an identifier, display
 * name and HostedServerState, which pairs a state name with a running flag.
 */
namespace Privobex.Otter.Extensibility.ServerHosts
{
    public sealed class HostedServer
    {
        public HostedServer(string uniqueId, string displayName, HostedServerState state)
        {
            this.UniqueId = uniqueId;
            this.DisplayName = displayName;
            this.State = state;
        }

        public string UniqueId { get; }
        public string DisplayName { get; }
        public HostedServerState State { get; }
    }

    public sealed class HostedServerState
    {
        public HostedServerState(string name, bool isRunning)
        {
            this.Name = name;
            this.IsRunning = isRunning;
        }

        public string Name { get; }
        public bool IsRunning { get; }
    }
}
