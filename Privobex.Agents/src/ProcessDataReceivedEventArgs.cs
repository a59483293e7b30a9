using System;

namespace Privobex.Agents
{
    [Serializable]
    public sealed class ProcessDataReceivedEventArgs : EventArgs
    {
        public ProcessDataReceivedEventArgs(string data)
        {
            this.Data = data;
        }

        public string Data { get; }
    }
}
