/*
 * Extension methods that give shorter ways to run a RemoteJob through any IRemoteJobExecuter: one
 * runs without a cancellation token, and two block until the job's result arrives.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Privobex.Agents
{
    public static class RemoteJobExecuter
    {
        public static Task<object> ExecuteJobAsync(this IRemoteJobExecuter jobExecuter, RemoteJob job)
        {
            if (jobExecuter == null)
                throw new ArgumentNullException(nameof(jobExecuter));

            return jobExecuter.ExecuteJobAsync(job, CancellationToken.None);
        }
        public static object ExecuteJob(this IRemoteJobExecuter jobExecuter, RemoteJob job, CancellationToken cancellationToken)
        {
            if (jobExecuter == null)
                throw new ArgumentNullException(nameof(jobExecuter));

            // Result blocks the calling thread, and a failure comes out wrapped in an
            // AggregateException rather than as the job's own exception.
            return jobExecuter.ExecuteJobAsync(job, cancellationToken).Result;
        }
        public static object ExecuteJob(this IRemoteJobExecuter jobExecuter, RemoteJob job)
        {
            if (jobExecuter == null)
                throw new ArgumentNullException(nameof(jobExecuter));

            return jobExecuter.ExecuteJobAsync(job, CancellationToken.None).Result;
        }
    }
}
