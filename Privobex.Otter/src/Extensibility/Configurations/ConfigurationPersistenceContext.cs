using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Privobex.Diagnostics;
using Privobex.Otter.Data;
using Privobex.Otter.Data.Domains;

namespace Privobex.Otter.Extensibility.Configurations
{
    /// <summary>
    /// Contains contextual information for persisting a configration.
    /// </summary>
    public sealed class ConfigurationPersistenceContext
    {
        private readonly DB.Context dbContext;

        internal ConfigurationPersistenceContext(DB.Context dbContext, int? serverId, int executionId, int? serverRoleId, ILogger logger)
        {
            this.dbContext = dbContext;

            this.ServerId = serverId;
            this.ExecutionId = executionId;
            this.ServerRoleId = serverRoleId;
            this.Logger = logger;
        }

        /// <summary>
        /// Do not access the database directly from configurations. Instead, use the StoreConfigurationValue method.
        /// </summary>
        [Obsolete("Do not access DB.Context from here. Instead, use the StoreConfigurationValueAsync method.", true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public DB.Context DbContext => this.dbContext;
        /// <summary>
        /// Gets the id of the server.
        /// </summary>
        public int? ServerId { get; }
        /// <summary>
        /// Gets the unique id of the execution.
        /// </summary>
        public int ExecutionId { get; }
        /// <summary>
        /// Gets the id of the server role.
        /// </summary>
        public int? ServerRoleId { get; }
        /// <summary>
        /// Gets the logger that will be used to log messages during configuration.
        /// </summary>
        public ILogger Logger { get; }

        /// <summary>
        /// Stores a new value to the database for the specified configuration key.
        /// </summary>
        public Task StoreConfigurationValueAsync(string typeName, string key, string value)
        {
            return this.dbContext.Servers_CreateOrUpdateConfigurationAsync(
                this.ServerId,
                typeName,
                key,
                this.ExecutionId,
                this.ServerRoleId,
                ServerConfigurationStatus.Current,
                value // value can be null
            );
        }

        public Task SetConfigurationStatusAsync(string typeName, string key, string statusCode)
        {
            return this.dbContext.Servers_SetConfigurationStatusAsync(this.ServerId, typeName, key, statusCode);
        }
    }
}
