namespace Privobex.Agents
{
    /// <summary>
    /// Creates processes that are not started yet.
    /// </summary>
    public interface IRemoteProcessExecuter
    {
        IRemoteProcess CreateProcess(RemoteProcessStartInfo startInfo);
    }
}
