// Stands in for the maker's support library: a task that completes when a wait handle is signaled.
using System.Threading;
using System.Threading.Tasks;

namespace Privobex
{
    public static partial class WaitHandleExtensions
    {
        public static Task AsTask(this WaitHandle handle)
        {
            var tcs = new TaskCompletionSource<object>();
            ThreadPool.RegisterWaitForSingleObject(handle, (s, timedOut) => tcs.TrySetResult(null), null, Timeout.Infinite, true);
            return tcs.Task;
        }
    }
}
