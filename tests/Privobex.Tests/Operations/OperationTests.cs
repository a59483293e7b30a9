/*
 * Drives concrete operations of each kind, execute, collect and ensure, along with their remote
 * variants, against a Host. Each test checks what the operation logs, returns, writes to disk and
 * stores in the database. Each test gets a new Host and disposes it afterwards, so working
 * directories and server rows do not carry over. The nested classes at the end are the operations
 * and configurations these tests use; the remote ones do their work in Remote* methods and pass
 * the results to AfterRemoteExecuteAsync or the base store logic.
 */
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using Privobex.Agents;
using Privobex.Diagnostics;
using Privobex.Documentation;
using Privobex.Otter.Data;
using Privobex.Otter.Data.Domains;
using Privobex.Otter.Extensibility.Agents;
using Privobex.Otter.Extensibility.Configurations;
using Privobex.Otter.Extensibility.Operations;
using Privobex.Otter.Extensions.Agents.Local;
using Privobex.Otter.Extensions.Configurations;
using Privobex.Serialization;
using Xunit;

namespace Privobex.Tests.Operations
{
    public sealed class OperationTests : System.IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own Host and working
        /// directory.
        /// </summary>
        private readonly Host host = new Host();

        public void Dispose() => this.host.Dispose();

        [Fact]
        public async Task SD2_ExecuteOperation_LogsAndRunsProcessOnLocalAgent()
        {
            var operation = this.host.Run(new ShellOperation());

            await operation.ExecuteAsync(this.host);

            // Exit code 3 comes from the script. Its stdout line is logged at Debug with $PWD
            // expanded to the host's working directory, which shows the process ran there.
            Assert.Equal(3, operation.ExitCode);
            Assert.Equal(new[] { "Information:running sh", "Debug:out " + this.host.WorkingDirectory }, this.host.Messages);
        }

        [Fact]
        public async Task SD3_CollectOperation_StoresConfigurationInDatabase()
        {
            File.WriteAllText(this.host.PathOf("motd"), "hello");
            var operation = this.host.Run(new ReadFileOperation { FileName = "motd" });

            // Collecting only returns the configuration, and Store then writes it under the host's
            // server.
            var config = await operation.CollectAsync(this.host);
            operation.Store(config, this.host.Persistence);

            // The type "General" and the key "motd" come from the collected KeyValueConfiguration;
            // the status reads "C" after a plain store.
            var stored = this.host.Stored("General", "motd");
            Assert.Equal("C", stored.ServerConfiguration_Status_Code);
            // The configuration is stored as persisted-object XML, and deserializing it gives back
            // "hello".
            Assert.Equal("hello", ((KeyValueConfiguration)Persistence.DeserializeFromPersistedObjectXml(stored.ServerConfiguration_Configuration)).Value);
        }

        [Fact]
        public async Task SD4_EnsureOperation_FindsDriftStoresStatusConfiguresThenFindsNone()
        {
            File.WriteAllText(this.host.PathOf("motd"), "old");
            // The template key names the file, and the template value is the content it should
            // have.
            var operation = this.host.Run(new EnsureFileOperation { Template = new KeyValueConfiguration { Key = "motd", Value = "hello" } });

            var actual = await operation.CollectAsync(this.host);
            var result = operation.Compare(actual);
            // Only Value differs ("old" against "hello"), so there is exactly one difference.
            Assert.Equal("Value", Assert.Single(result.Differences).Name);
#pragma warning disable CS0612 // the host stores the collected configuration through the operation
            operation.Store(actual, this.host.Persistence);
            // Storing the compare result changes the status to "D" because of the drift.
            operation.StoreConfigurationStatus(actual, result, this.host.Persistence);
            Assert.Equal("D", this.host.Stored("General", "motd").ServerConfiguration_Status_Code);

            await operation.ConfigureAsync(this.host);
            // Collecting again after configuring shows the file now matches the template.
            actual = await operation.CollectAsync(this.host);
            Assert.True(operation.Compare(actual).AreEqual);
            Assert.Equal("hello", File.ReadAllText(this.host.PathOf("motd")));

            // a configuration's own PersistAsync decides: a key/value pair without a key is not stored
            operation.Store(new KeyValueConfiguration(), this.host.Persistence);
#pragma warning restore CS0612
            Assert.Contains("Warning:No key was specified for General, and thus the configuration cannot be persisted.", this.host.Messages);
            // Stored returns null when no row exists for the type and key.
            Assert.Null(this.host.Stored("General", "<< no key >>"));

            // a secret compares by its value, and a stored one is masked in the description
            var login = new LoginConfiguration { Name = "db", Token = "t0ken", Password = "pw".ToSecureString() };
            // Two separate SecureString instances made from the same text compare as equal.
            Assert.True(login.Compare(new LoginConfiguration { Name = "db", Token = "t0ken", Password = "pw".ToSecureString() }).AreEqual);
            await login.PersistAsync(this.host.Persistence);
            // Token, marked Encrypted, is shown as «encrypted»; only the start is checked, so the
            // Password's rendering is not pinned down here.
            Assert.StartsWith("Name = db, Token = «encrypted», Password = ", PersistedConfiguration.Describe(this.host.Stored("Login", "db")).ToString());
        }

        [Fact]
        public async Task SD5_RemoteOperations_RunThroughJobRoundTrip()
        {
            var execute = this.host.Run(new RemoteShellOperation());
            await execute.ExecuteAsync(this.host);
            // Result holds the exit code 4 passed to AfterRemoteExecuteAsync, and the messages
            // logged inside the remote method still reach the host.
            Assert.Equal(4, execute.Result);
            Assert.Equal(new[] { "Information:remote", "Debug:out" }, this.host.Messages);

            File.WriteAllText(this.host.PathOf("a.txt"), "alpha");
            var collect = this.host.Run(new RemoteReadOperation { FileName = "a.txt" });
            // The cast is needed because CollectAsync returns the base PersistedConfiguration.
            var config = (FileConfiguration)await collect.CollectAsync(this.host);
            Assert.Equal("alpha", config.Text);
            collect.Store(config, this.host.Persistence);
            // The overridden StoreConfig logs the key before the base store runs.
            Assert.Contains("Information:storing a.txt", this.host.Messages);
            // The type "File" comes from the DisplayName attribute, and the key "a.txt" comes from
            // the ConfigurationKey property Name.
            Assert.Equal("C", this.host.Stored("File", "a.txt").ServerConfiguration_Status_Code);

            var ensure = this.host.Run(new RemoteEnsureFileOperation { Template = new FileConfiguration { Name = "a.txt", Text = "beta" } });
            // The file holds "alpha" and the template wants "beta", so they differ until
            // ConfigureAsync writes the template.
            Assert.False(ensure.Compare(await ensure.CollectAsync(this.host)).AreEqual);
            await ensure.ConfigureAsync(this.host);
            Assert.True(ensure.Compare(await ensure.CollectAsync(this.host)).AreEqual);
        }

        [Fact]
        public void SD11_OtterAgentCreate_GivesLocalAgentOfServer()
        {
            var name = "ops-" + System.Guid.NewGuid().ToString("N").Substring(0, 12);
            // The server row carries a serialized LocalAgent as its agent configuration, which
            // Create reads back.
            DB.Servers_CreateOrUpdateServer(name, ServerRoutineExecutionType.None, Agent_Configuration: Persistence.SerializeToPersistedObjectXml(new LocalAgent()));

            // Passing true as the second argument gives a simulated agent.
            using (var agent = OtterAgent.Create(name, true))
            {
                Assert.IsType<LocalAgent>(agent);
                Assert.True(agent.Simulated);
                // The local agent does not offer IRemoteMethodExecuter and throws
                // NotSupportedException when asked for it.
                Assert.Throws<System.NotSupportedException>(() => agent.GetService<IRemoteMethodExecuter>());
            }

            DB.Servers_CreateOrUpdateServer(name + "-none", ServerRoutineExecutionType.None);
            // A server without an agent configuration gives null instead of an agent.
            Assert.Null(OtterAgent.Create(name + "-none", true));
        }

        // The extension author's part: concrete operations and a configuration.

        public sealed class ShellOperation : ExecuteOperation
        {
            public int ExitCode { get; private set; }

            public override async Task ExecuteAsync(IOperationExecutionContext context)
            {
                this.Log(MessageLevel.Information, "running sh");
                // The script prints "out" and the working directory, then exits with 3.
                var startInfo = new RemoteProcessStartInfo { FileName = "/bin/sh", Arguments = "-c \"echo out $PWD; exit 3\"", WorkingDirectory = context.WorkingDirectory };
                this.ExitCode = await this.ExecuteCommandLineAsync(context, startInfo);
            }
            /// <summary>
            /// None of these operations needs a description, so GetDescription returns null.
            /// </summary>
            protected override ExtendedRichDescription GetDescription(IOperationConfiguration config) => null;
        }

        public sealed class ReadFileOperation : CollectOperation<KeyValueConfiguration>
        {
            public string FileName { get; set; }

            public override Task<KeyValueConfiguration> CollectConfigAsync(IOperationExecutionContext context) => ReadAsync(context, this.FileName);
            protected override ExtendedRichDescription GetDescription(IOperationConfiguration config) => null;

            /// <summary>
            /// Shared by ReadFileOperation and EnsureFileOperation. A missing file gives a
            /// configuration with the key set and Value null, so a later compare reports drift
            /// instead of failing.
            /// </summary>
            internal static async Task<KeyValueConfiguration> ReadAsync(IOperationExecutionContext context, string name)
            {
                var files = context.Agent.GetService<IFileOperationsExecuter>();
                var path = files.CombinePath(context.WorkingDirectory, name);
                return new KeyValueConfiguration { Key = name, Value = await files.FileExistsAsync(path) ? await files.ReadAllTextAsync(path) : null };
            }
        }

        public sealed class EnsureFileOperation : EnsureOperation<KeyValueConfiguration>
        {
            /// <summary>
            /// Reads the file named by the template's key.
            /// </summary>
            public override async Task<PersistedConfiguration> CollectAsync(IOperationExecutionContext context) => await ReadFileOperation.ReadAsync(context, this.Template.Key);
            public override Task ConfigureAsync(IOperationExecutionContext context)
            {
                var files = context.Agent.GetService<IFileOperationsExecuter>();
                files.WriteAllText(files.CombinePath(context.WorkingDirectory, this.Template.Key), this.Template.Value);
                // The write is synchronous, so a completed task is returned.
                return Complete();
            }
            protected override ExtendedRichDescription GetDescription(IOperationConfiguration config) => null;
        }

        [System.Serializable]
        [DisplayName("File")]
        public sealed class FileConfiguration : PersistedConfiguration
        {
            [Persistent, ConfigurationKey]
            public string Name { get; set; }
            [Persistent]
            public string Text { get; set; }

            /// <summary>
            /// ResolvePath turns the name into a local path; a missing file gives Text null.
            /// </summary>
            public static Task<PersistedConfiguration> Read(IRemoteOperationExecutionContext context, string name)
            {
                var path = context.ResolvePath(name);
                return Task.FromResult<PersistedConfiguration>(new FileConfiguration { Name = name, Text = File.Exists(path) ? File.ReadAllText(path) : null });
            }
        }

        [DisplayName("Login")]
        public sealed class LoginConfiguration : PersistedConfiguration
        {
            [Persistent, ConfigurationKey]
            public string Name { get; set; }
            /// <summary>
            /// Stored encrypted, which is why the description masks it.
            /// </summary>
            [Persistent(Encrypted = true)]
            public string Token { get; set; }
            [Persistent]
            public System.Security.SecureString Password { get; set; }
        }

        [System.Serializable]
        public sealed class RemoteShellOperation : RemoteExecuteOperation
        {
            /// <summary>
            /// Typed as object because it receives whatever RemoteExecuteAsync returned, here the
            /// boxed exit code 4.
            /// </summary>
            public object Result { get; private set; }

            protected override async Task<object> RemoteExecuteAsync(IRemoteOperationExecutionContext context)
            {
                this.Log(MessageLevel.Information, "remote");
                // Unlike ShellOperation, this sets no working directory for the process.
                return await this.ExecuteCommandLineAsync(context, new RemoteProcessStartInfo { FileName = "/bin/sh", Arguments = "-c \"echo out; exit 4\"" });
            }
            protected override Task AfterRemoteExecuteAsync(object result)
            {
                // Receives the value that RemoteExecuteAsync returned.
                this.Result = result;
                return Complete;
            }
            protected override ExtendedRichDescription GetDescription(IOperationConfiguration config) => null;
        }

        [System.Serializable]
        public sealed class RemoteReadOperation : RemoteCollectOperation<FileConfiguration>
        {
            public string FileName { get; set; }

            /// <summary>
            /// Read returns the base type, so the result is cast back to FileConfiguration.
            /// </summary>
            protected override async Task<FileConfiguration> RemoteCollectConfigAsync(IRemoteOperationExecutionContext context) => (FileConfiguration)await FileConfiguration.Read(context, this.FileName);
            public override void StoreConfig(PersistedConfiguration config, ConfigurationPersistenceContext context)
            {
                // ConfigurationKey here is the Name property, which gives the message "storing
                // a.txt".
                this.Log(MessageLevel.Information, "storing " + config.ConfigurationKey);
                base.StoreConfig(config, context);
            }
            protected override ExtendedRichDescription GetDescription(IOperationConfiguration config) => null;
        }

        [System.Serializable]
        public sealed class RemoteEnsureFileOperation : RemoteEnsureOperation<FileConfiguration>
        {
            protected override Task<PersistedConfiguration> RemoteCollectAsync(IRemoteOperationExecutionContext context) => FileConfiguration.Read(context, this.Template.Name);
            protected override Task RemoteConfigureAsync(IRemoteOperationExecutionContext context)
            {
                // Writes the template's Text to the file named by the template's Name.
                File.WriteAllText(context.ResolvePath(this.Template.Name), this.Template.Text);
                return Complete();
            }
            protected override ExtendedRichDescription GetDescription(IOperationConfiguration config) => null;
        }
    }
}
