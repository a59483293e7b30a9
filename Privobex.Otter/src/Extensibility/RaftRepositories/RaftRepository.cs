using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Serialization;
using System.Reflection;
using Privobex.Documentation;
using Privobex.ExecutionEngine;
using Privobex.ExecutionEngine.Parser;
using Privobex.Otter.Data;
using Privobex.Otter.Data.Tables;
using Privobex.Otter.Extensibility.UserDirectories;
using Privobex.Serialization;

namespace Privobex.Otter.Extensibility.RaftRepositories
{
    /// <summary>
    /// Abstract base class that provides access to data in a repository for storing items
    /// in a raft (plans, scripts, etc).
    /// </summary>
    [SlimSerializable]
    public abstract class RaftRepository : IDisposable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RaftRepository"/> class.
        /// </summary>
        protected RaftRepository()
        {
        }

        /// <summary>
        /// Gets the name of this raft.
        /// </summary>
        public string RaftName { get; private set; }
        public static string DefaultName => "Default";
        /// <summary>
        /// Gets or sets a value indicating whether the raft should be opened with optimized load time.
        /// </summary>
        public bool OptimizeLoadTime { get; set; }
        /// <summary>
        /// Gets a value indicating whether the repository is read-only.
        /// </summary>
        public abstract bool IsReadOnly { get; }

        /// <summary>
        /// Gets the database ID for this raft.
        /// </summary>
        internal int RaftId { get; private set; }

        /// <summary>
        /// Commits all changes to the underlying store.
        /// </summary>
        /// <param name="user">The user that initiated the change.</param>
        public virtual void Commit(IUserDirectoryUser user)
        {
        }
        /// <summary>
        /// Returns a value detailing the types of items that this raft repository can cotain.
        /// </summary>
        /// <returns>A <see cref="RichDescription"/> object detailing the capabilities of the raft repository.</returns>
        public virtual RichDescription GetDescription()
        {
            var desc = this.GetType().GetCustomAttribute<DescriptionAttribute>();
            return new RichDescription(desc?.Description);
        }
        /// <summary>
        /// Saves the contents of the raft to the specified stream in ZIP format.
        /// </summary>
        /// <param name="stream">Stream to save the raft contents to.</param>
        public void SaveToZip(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");

            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
            {
                var variables = this.GetVariables();
                if (variables.Count > 0)
                {
                    using (var entry = new StreamWriter(zip.CreateEntry("variables").Open(), PrivobexLib.UTF8Encoding))
                    {
                        WriteStandardVariableData(variables, entry);
                    }
                }

                foreach (var item in this.GetRaftItems())
                {
                    var isplan = item.ItemType.ToString().Contains("Plan");
                    using (var outputEntry = zip.CreateEntry(GetStandardTypeName(item.ItemType) + "/" + item.ItemName + (isplan ? ".otter" : "")).Open())
                    using (var itemEntry = this.OpenRaftItem(item.ItemType, item.ItemName, FileMode.Open, FileAccess.Read))
                        itemEntry.CopyTo(outputEntry);
                }
            }
        }

        /// <summary>
        /// Gets an enumeration of all variables in the raft.
        /// </summary>
        /// <returns>An enumeration of runtime variable names and values in the raft.</returns>
        public abstract IReadOnlyDictionary<RuntimeVariableName, string> GetVariables();
        /// <summary>
        /// Sets the value of the specified runtime variable in the raft.
        /// </summary>
        /// <param name="name">Name of the runtime variable to set.</param>
        /// <param name="value">Value of the variable.</param>
        public abstract void SetVariable(RuntimeVariableName name, string value);
        /// <summary>
        /// Attempts to delete the specified runtime variable from the raft.
        /// </summary>
        /// <param name="name">Name of the variable to remove.</param>
        /// <returns>True if the variable was removed; false if the variable did not exist or could not be removed.</returns>
        public abstract bool DeleteVariable(RuntimeVariableName name);
        /// <summary>
        /// Gets an enumeration of all raft items (plans, scripts, etc) from the repository.
        /// </summary>
        /// <returns>An enumeration of raft items in the repository.</returns>
        public abstract IEnumerable<RaftItem> GetRaftItems();
        /// <summary>
        /// Gets an enumeration of all raft items of the specified type from the repository.
        /// </summary>
        /// <param name="type">The type of raft items to return.</param>
        /// <returns>An enumeration of the specified raft items in the repository.</returns>
        public virtual IEnumerable<RaftItem> GetRaftItems(RaftItemType type)
        {
            return this.GetRaftItems().Where(i => i.ItemType == type);
        }
        /// <summary>
        /// Gets an item from the repository.
        /// </summary>
        /// <param name="type">Type of the item to retrieve.</param>
        /// <param name="name">Name of the item to retrieve.</param>
        /// <returns>A <see cref="RaftItem"/> instance if found; otherwise null.</returns>
        public virtual RaftItem GetRaftItem(RaftItemType type, string name)
        {
            return this.GetRaftItems(type).FirstOrDefault(i =>
                i.ItemName.Equals(name, StringComparison.Ordinal)
            );
        }
        /// <summary>
        /// Opens the specified raft item for reading or writing.
        /// </summary>
        /// <param name="type">Type of the item to open.</param>
        /// <param name="name">Name of the item to open.</param>
        /// <param name="fileMode">Specifies whether to create a new file or open an existing file.</param>
        /// <param name="fileAccess">Specifies whether file access is read-only or write-only.</param>
        /// <returns>A stream that can be used to access the item's content.</returns>
        public abstract Stream OpenRaftItem(RaftItemType type, string name, FileMode fileMode, FileAccess fileAccess);
        /// <summary>
        /// Deletes the specified item from the repository.
        /// </summary>
        /// <param name="type">Type of the item to delete.</param>
        /// <param name="name">Name of the item to delete.</param>
        public abstract void DeleteRaftItem(RaftItemType type, string name);
        /// <summary>
        /// Checks if the configuration of the repository is valid (such as external connectivity, etc).
        /// </summary>
        /// <returns>An instance of <see cref="ConfigurationTestResult"/> describing the result of the configuration test.</returns>
        public virtual ConfigurationTestResult TestConfiguration()
        {
            return ConfigurationTestResult.Success;
        }
        /// <summary>
        /// Releases all resources used by the <see cref="RaftRepository"/>.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="RaftRepository"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">True to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
        }
        /// <summary>
        /// Returns a string name used by Otter for the specified raft item type.
        /// </summary>
        /// <param name="type">Item type to return the string name for.</param>
        /// <returns>A string representing the name of the item type.</returns>
        protected internal static string GetStandardTypeName(RaftItemType type)
        {
            switch (type)
            {
                case RaftItemType.ServerConfigurationPlan:
                    return "servers";
                case RaftItemType.RoleConfigurationPlan:
                    return "roles";
                case RaftItemType.OrchestrationPlan:
                    return "orchestrations";
                case RaftItemType.TemplatePlan:
                    return "templates";
                case RaftItemType.Script:
                    return "scripts";
                case RaftItemType.File:
                    return "files";
                case RaftItemType.TextTemplate:
                    return "texttemplate";
                default:
                    throw new ArgumentException();
            }
        }
        /// <summary>
        /// Attempts to parse a string name used by Otter into a <see cref="RaftItemType"/>.
        /// </summary>
        /// <param name="name">The name to parse.</param>
        /// <returns><see cref="RaftItemType"/> corresponding to the specified name, or null if the name is unable to be parsed.</returns>
        protected internal static RaftItemType? TryParseStandardTypeName(string name)
        {
            switch (name.ToLowerInvariant())
            {
                case "servers":
                    return RaftItemType.ServerConfigurationPlan;
                case "roles":
                    return RaftItemType.RoleConfigurationPlan;
                case "orchestrations":
                    return RaftItemType.OrchestrationPlan;
                case "templates":
                    return RaftItemType.TemplatePlan;
                case "scripts":
                    return RaftItemType.Script;
                case "files":
                    return RaftItemType.File;
                case "texttemplate":
                    return RaftItemType.TextTemplate;
                default:
                    return null;
            }
        }
        /// <summary>
        /// Reads variables from an entry in a raft ZIP file.
        /// </summary>
        /// <param name="textReader">Reader for the variable entry within the raft ZIP file.</param>
        /// <returns>Variables read from the ZIP file entry.</returns>
        protected internal static IReadOnlyDictionary<RuntimeVariableName, string> ReadStandardVariableData(TextReader textReader)
        {
            if (textReader == null)
                throw new ArgumentNullException("textReader");

            var results = new Dictionary<RuntimeVariableName, string>();
            var processResult = Compiler.Compile(textReader);
            if (processResult.Script != null)
            {
                foreach (var variable in processResult.Script.Statements.OfType<AssignVariableStatement>())
                {
                    results[variable.VariableName] = variable.VariableValue;
                }
            }

            return results;
        }
        /// <summary>
        /// Saves variables to an entry in a raft ZIP file.
        /// </summary>
        /// <param name="variables">Variables to save to the ZIP file.</param>
        /// <param name="textWriter">Writer for the variable entry within the raft ZIP file.</param>
        protected static void WriteStandardVariableData(IReadOnlyDictionary<RuntimeVariableName, string> variables, TextWriter textWriter)
        {
            if (textWriter == null)
                throw new ArgumentNullException("textWriter");

            if (variables == null)
                return;

            var script = new ScopedStatementBlock(variables.OrderBy(v => v.Key).Select(v => new AssignVariableStatement(v.Key, v.Value)));
            var writer = new ScriptWriter(textWriter);
            script.Write(writer);
        }
        /// <summary>
        /// Opens the specified raft.
        /// </summary>
        /// <param name="raftData">The raft data.</param>
        /// <param name="optimizeLoadTime">if set to <c>true</c> [optimize load time].</param>
        /// <returns>The opened raft.</returns>
        private static RaftRepository OpenRaft(Rafts raftData, bool optimizeLoadTime)
        {
            if (raftData == null)
                return null;

            var raft = (RaftRepository)Persistence.DeserializeFromPersistedObjectXml(raftData.Raft_Configuration);
            raft.RaftId = raftData.Raft_Id;
            raft.RaftName = raftData.Raft_Name;
            raft.OptimizeLoadTime = optimizeLoadTime;

            return raft;
        }
        public static RaftRepository OpenRaft(int raftId) => OpenRaft(raftId, false);
        public static RaftRepository OpenRaft(int raftId, bool optimizeLoadTime)
            => OpenRaft(DB.Rafts_GetRaft(raftId), optimizeLoadTime);

        public static RaftRepository OpenRaft(string raftName) => OpenRaft(raftName, false);
        public static RaftRepository OpenRaft(string raftName, bool optimizeLoadTime)
        {
            if (string.IsNullOrEmpty(raftName))
                throw new ArgumentNullException("raftName");
            using (var context = new DB.Context())
                return OpenRaft(context.Rafts_GetRafts().FirstOrDefault(r => r.Raft_Name.Equals(raftName, StringComparison.OrdinalIgnoreCase)), optimizeLoadTime);
        }

        public static bool IsDefaultRaft(string raftName) => string.Equals(DefaultName, raftName, StringComparison.OrdinalIgnoreCase);
        public static bool IsDefaultRaft(Rafts raftData) => IsDefaultRaft(raftData?.Raft_Name);
        public static int? GetDefaultRaftId() => DB.Rafts_GetRafts().FirstOrDefault(r => string.Equals(DefaultName, r.Raft_Name, StringComparison.OrdinalIgnoreCase))?.Raft_Id;
    }
}
