using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Privobex.Agents
{
    [Undisclosed]
    public sealed class LocalJobExecuter : IRemoteJobExecuter
    {
        public async Task<object> ExecuteJobAsync(RemoteJob job, CancellationToken cancellationToken)
        {
            if (job == null)
                throw new ArgumentNullException(nameof(job));

            // Serialize the passed job that is used as the configuration, and then deserialize it
            // back into a temporary job that is actually executed.
            using (var remoteJob = DuplicateJob(job))
            {
                remoteJob.PostData = d =>
                {
                    // simulate a stream read for compatability
                    MemoryStream ms = new MemoryStream(d, false);
                    job.NotifyDataReceived(ms);
                };

                await Task.Yield();
                var result = await remoteJob.ExecuteAsync(cancellationToken).ConfigureAwait(false);

                // probably not technically needed, but provides an extra layer of safety
                return DuplicateResponse(result, remoteJob, job);
            }
        }

        private static RemoteJob DuplicateJob(RemoteJob job)
        {
            var remoteSerializationStream = new MemoryStream();
            job.Serialize(remoteSerializationStream);
            remoteSerializationStream.Position = 0;

            var remoteJob = (RemoteJob)SlimActivator.CreateInstance(job.GetType());
            remoteJob.Deserialize(remoteSerializationStream);
            return remoteJob;
        }

        private static object DuplicateResponse(object result, RemoteJob remoteJob, RemoteJob localJob)
        {
            var remoteSerializationStream = new MemoryStream();

            remoteJob.SerializeResponse(remoteSerializationStream, result);
            remoteSerializationStream.Position = 0;

            return localJob.DeserializeResponse(remoteSerializationStream);
        }
    }
}
