/*
 * Provides the server side that operations run against in tests. It implements the execution
 * context on a local agent with a fresh temp working directory, records every logged message, and
 * registers a server row the first time ServerId is read. Persistence builds a persistence context
 * tied to that server, and Stored reads back what was saved there. A test constructs a Host,
 * passes operations through Run so their log reaches Messages, and disposes it to remove the
 * directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using Privobex.Diagnostics;
using Privobex.Otter.Data;
using Privobex.Otter.Data.Domains;
using Privobex.Otter.Data.Tables;
using Privobex.Otter.Extensibility.Agents;
using Privobex.Otter.Extensibility.Configurations;
using Privobex.Otter.Extensibility.Operations;
using Privobex.Otter.Extensions.Agents.Local;

namespace Privobex.Tests.Operations
{
    /// <summary>
    /// Plays the product's server: a server row, the execution context on <see cref="LocalAgent"/> in a temp
    /// working directory, the persistence context, and the log of the operation and of the persistence.
    /// </summary>
    public sealed class Host : IOperationExecutionContext, ILogger, IDisposable
    {
        /// <summary>
        /// Stays null until ServerId is first read.
        /// </summary>
        private int? serverId;

        public Host() => Directory.CreateDirectory(this.WorkingDirectory);

        public OtterAgent Agent { get; } = new LocalAgent(false);
        public CancellationToken CancellationToken => CancellationToken.None;
        public string WorkingDirectory { get; } = Path.Combine(Path.GetTempPath(), "privobex-ops-" + Guid.NewGuid().ToString("N"));
        public bool Simulation => false;
        /// <summary>
        /// The first read creates a server with a random 12-hex-character name; later reads reuse
        /// the cached id.
        /// </summary>
        public int ServerId => this.serverId ?? (this.serverId = DB.Servers_CreateOrUpdateServer("ops-" + Guid.NewGuid().ToString("N").Substring(0, 12), ServerRoutineExecutionType.None)).Value;
        public List<string> Messages { get; } = new List<string>();
        /// <summary>The product's server creates this through the internal constructor.</summary>
        public ConfigurationPersistenceContext Persistence => (ConfigurationPersistenceContext)Activator.CreateInstance(typeof(ConfigurationPersistenceContext),
            BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { new DB.Context(false), this.ServerId, 1, null, this }, null);

        public T Run<T>(T operation) where T : Operation
        {
            // Run only subscribes to the log and returns the same operation; the caller still has
            // to execute or collect it. Entries look like "Information:running sh".
            operation.MessageLogged += (s, e) => this.Log(e.Level, e.Message);
            return operation;
        }
        public void Log(MessageLevel logLevel, string message) => this.Messages.Add(logLevel + ":" + message);
        public ServerConfigurations_Extended Stored(string type, string key) => DB.ServerConfigurations_GetConfiguration(this.ServerId, type, key);
        public string PathOf(string name) => Path.Combine(this.WorkingDirectory, name);
        /// <summary>
        /// The recursive delete also removes any files that operations wrote into the directory.
        /// </summary>
        public void Dispose() => Directory.Delete(this.WorkingDirectory, true);
    }
}
