/*
 * Event data for a disconnection, recording only whether it ended gracefully.
 */
using System;

namespace Privobex.Agents
{
    internal sealed class AgentDisconnectedEventArgs : EventArgs
    {
        public AgentDisconnectedEventArgs(bool graceful)
        {
            this.Graceful = graceful;
        }

        public bool Graceful { get; }
    }
}
