using System;

namespace Privobex.Otter
{
    /// <summary>
    /// Represents an environment for an extension to utilize.
    /// </summary>
    [Serializable]
    public sealed class OtterContext : IOtterContext
    {
        /// <summary>Initializes a new instance of the <see cref="OtterContext"/> class.</summary>

        public OtterContext()
        {
        }

        /// <summary>
        /// Gets the ID of the environment in which the current operation should be performed.
        /// </summary>
        
        public int? EnvironmentId { get; private set; }

        /// <summary>
        /// Gets the ID of the server in which the current operation should be performed.
        /// </summary>
        public int? ServerId { get; private set; }

        /// <summary>
        /// Gets the ID of the role in which the current operation should be performed.
        /// </summary>
        public int? ServerRoleId { get; private set; }
        /// <summary>
        /// Gets the ID of the job in which the current operation should be performed.
        /// </summary>
        public int? JobId { get; private set; }
        /// <summary>
        /// Gets the ID of the host in which the current operation should be performed.
        /// </summary>
        public int? HostId { get; private set; }
        /// <summary>
        /// Gets the name of the plan in which the current step is executing
        /// </summary>
        public string PlanName { get; private set; }

        /// <summary>
        /// Returns a new context with the specified values.
        /// </summary>
        /// <param name="environmentId">The ID of the environment in which the operation should be performed.</param>
        public OtterContext WithEnvironment(int? environmentId)
        {
            return new OtterContext
            {
                EnvironmentId = environmentId,
                ServerId = this.ServerId,
                ServerRoleId = this.ServerRoleId,
                JobId = this.JobId,
                HostId = this.HostId,
                PlanName = this.PlanName
            };
        }
        /// <summary>
        /// Returns a new context with the specified values.
        /// </summary>
        /// <param name="serverId">The ID of the server in which the operation should be performed.</param>
        public OtterContext WithServer(int? serverId)
        {
            return new OtterContext
            {
                EnvironmentId = this.EnvironmentId,
                ServerId = serverId,
                ServerRoleId = this.ServerRoleId,
                JobId = this.JobId,
                HostId = this.HostId,
                PlanName = this.PlanName
            };
        }
        /// <summary>
        /// Returns a new context with the specified values.
        /// </summary>
        /// <param name="serverRoleId">The ID of the server role in which the operation should be performed.</param>
        public OtterContext WithServerRole(int? serverRoleId)
        {
            return new OtterContext
            {
                EnvironmentId = this.EnvironmentId,
                ServerId = this.ServerId,
                ServerRoleId = serverRoleId,
                JobId = this.JobId,
                HostId = this.HostId,
                PlanName = this.PlanName
            };
        }
        /// <summary>
        /// Returns a new context with the specified values.
        /// </summary>
        /// <param name="jobId">The ID of the job in which the operation should be performed.</param>
        public OtterContext WithJob(int? jobId)
        {
            return new OtterContext
            {
                EnvironmentId = this.EnvironmentId,
                ServerId = this.ServerId,
                ServerRoleId = this.ServerRoleId,
                JobId = jobId,
                HostId = this.HostId,
                PlanName = this.PlanName
            };
        }
    }
}
