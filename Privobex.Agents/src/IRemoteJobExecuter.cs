using System.Threading;
using System.Threading.Tasks;

namespace Privobex.Agents
{
    /// <summary>
    /// Runs a <see cref="RemoteJob"/> and gives back its result.
    /// </summary>
    public interface IRemoteJobExecuter
    {
        Task<object> ExecuteJobAsync(RemoteJob job, CancellationToken cancellationToken);
    }
}
