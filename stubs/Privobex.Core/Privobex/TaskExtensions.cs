// Stands in for the maker's support library: blocking waits on tasks that rethrow the task's own exception
// instead of an AggregateException, and completion of a TaskCompletionSource on the thread pool so that its
// continuations never run on the caller's thread.
using System.Threading;
using System.Threading.Tasks;

namespace Privobex
{
    public static partial class TaskExtensions
    {
        public static T Result<T>(this Task<T> task) => task.GetAwaiter().GetResult();

        public static void WaitAndUnwrapExceptions(this Task task) => task.GetAwaiter().GetResult();

        public static void QueueTrySetResult<T>(this TaskCompletionSource<T> source, T result)
        {
            ThreadPool.QueueUserWorkItem(_ => source.TrySetResult(result));
        }
        public static void QueueTrySetException<T>(this TaskCompletionSource<T> source, System.Exception exception)
        {
            ThreadPool.QueueUserWorkItem(_ => source.TrySetException(exception));
        }
        public static void QueueTrySetCanceled<T>(this TaskCompletionSource<T> source)
        {
            ThreadPool.QueueUserWorkItem(_ => source.TrySetCanceled());
        }
    }
}
