using System;
using System.Threading;
using System.Threading.Tasks;

namespace Privobex.Agents
{
    /// <summary>
    /// A process on this or another machine: its output and error lines, its exit and exit code.
    /// </summary>
    public interface IRemoteProcess : IDisposable
    {
        event EventHandler<ProcessDataReceivedEventArgs> OutputDataReceived;
        event EventHandler<ProcessDataReceivedEventArgs> ErrorDataReceived;
        event EventHandler Exited;

        int? ExitCode { get; }

        void Start();
        Task WaitAsync(CancellationToken cancellationToken);
        void Wait(CancellationToken cancellationToken);
        void Terminate();
    }
}
