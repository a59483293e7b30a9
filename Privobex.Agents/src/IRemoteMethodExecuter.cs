using System.Reflection;
using System.Threading.Tasks;

namespace Privobex.Agents
{
    /// <summary>
    /// Invokes a method, possibly on another machine, and gives back its result.
    /// </summary>
    public interface IRemoteMethodExecuter
    {
        Task<object> InvokeMethodAsync(MethodBase method, object targetObject, object[] arguments);
    }
}
