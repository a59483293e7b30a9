/*
 * Runs the client side against a real agent process on this machine. Most tests share one
 * unencrypted agent through the class fixture, each test with its own client, while the key and
 * dropped-connection tests start their own agents. Results are checked both through the client and
 * directly on disk, since RootPath is a local folder. The process and file tests reuse the
 * LocalAgentTests and FileOperationsScenario code, so remote executers must give the same results
 * as local ones.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Privobex.Agents;
using Privobex.IO;
using Xunit;

namespace Privobex.Tests.Agents
{
    /// <summary>
    /// xUnit creates the PlainAgent once for all tests in this class and disposes it after the last
    /// one, so files written under its root stay there between tests.
    /// </summary>
    public sealed class RemoteAgentTests : IClassFixture<RemoteAgentTests.PlainAgent>, IDisposable
    {
        private readonly AgentProcess agent;
        private readonly PrivobexAgentClient client;

        public RemoteAgentTests(PlainAgent agent)
        {
            this.agent = agent.Process;
            // A new client for each test; Dispose closes it while the shared agent keeps running.
            this.client = new PrivobexAgentClient(AgentType.Standard, this.agent.Endpoint());
        }

        public void Dispose() => this.client.Dispose();

        [Fact]
        public async Task AG4_StatusAndRootPath_WithoutKey()
        {
            // With a root path in the config, the agent reports it exactly as written, and a fresh
            // agent has no extensions. After the first request the client reports IsConnected.
            Assert.Equal(this.agent.RootPath, await this.client.GetAgentRootPathAsync());
            Assert.Empty((await this.client.GetAgentStatusAsync()).Extensions);
            Assert.True(this.client.IsConnected);
        }

        [Fact]
        public async Task AG4_StatusAndRootPath_WithKey_WrongKeyRefused()
        {
            // The bytes 1 to 16 make a 16-byte key.
            var key = Enumerable.Range(1, 16).Select(i => (byte)i).ToArray();
            using (var keyed = new AgentProcess(key, emptyRootPath: true))
            {
                using (var client = new PrivobexAgentClient(AgentType.Hosted, keyed.Endpoint(key)))
                {
                    // as shipped, Otter.RootPath is empty: the root path is the agent program's folder
                    Assert.Equal(keyed.Folder, (await client.GetAgentRootPathAsync()).TrimEnd('/'));
                    Assert.NotNull(await client.GetAgentStatusAsync());
                }

                // Two wrong keys, one of the same 16-byte length and none at all: each must be
                // refused with BadEncryptionKey, and the refused client must not count as
                // connected.
                foreach (var wrongKey in new[] { new byte[16], null })
                {
                    using (var client = new PrivobexAgentClient(AgentType.Hosted, keyed.Endpoint(wrongKey)))
                    {
                        var error = await Assert.ThrowsAsync<AgentConnectionException>(() => client.GetAgentRootPathAsync());
                        Assert.Equal(AgentConnectionError.BadEncryptionKey, error.Reason);
                        Assert.False(client.IsConnected);
                    }
                }
            }
        }

        [Fact]
        public async Task AG4_DroppedConnection_IsNoLongerConnected()
        {
            // This test uses an agent of its own, since killing the shared one would break the
            // other tests.
            using (var shortLived = new AgentProcess())
            using (var client = new PrivobexAgentClient(AgentType.Standard, shortLived.Endpoint()))
            {
                await client.GetAgentRootPathAsync();
                // This kills the agent and deletes its folder; the using block's later Dispose
                // then returns early because the folder is gone.
                shortLived.Dispose();
                // The client notices the closed connection only after some delay, so this polls
                // for up to 100 × 100 ms = 10 s.
                for (int i = 0; i < 100 && client.IsConnected; i++)
                    await Task.Delay(100);

                Assert.False(client.IsConnected);
                await Assert.ThrowsAsync<AgentConnectionException>(() => client.GetAgentRootPathAsync());
            }
        }

        [Fact]
        public async Task AG5_RemoteProcess_RelaysOutputAndExitCode()
        {
            // The cast exposes CreateProcess as the scenario's factory, so the shell commands run
            // through the agent.
            await LocalAgentTests.RunProcessScenario(((IRemoteProcessExecuter)this.client).CreateProcess);
        }

        [Fact]
        public async Task AG6_RemoteJob_RelaysLogAndResult_AndCancels()
        {
            IRemoteJobExecuter executer = this.client;
            var job = new TestJob { Text = "hello" };
            var messages = new List<string>();
            job.MessageLogged += (s, e) => messages.Add(e.Level + ":" + e.Message);
            Assert.Equal("HELLO", await executer.ExecuteJobAsync(job, CancellationToken.None));
            Assert.Equal(new[] { "Warning:got hello" }, messages);

            var waiting = new TestJob { Text = "wait", Wait = true };
            using (var cancellation = new CancellationTokenSource())
            {
                // The waiting job logs before it waits, so the first relayed message cancels the
                // token. The job can then end only through cancellation, which must surface as an
                // OperationCanceledException or a subclass of it.
                waiting.MessageLogged += (s, e) => cancellation.Cancel();
                await Assert.ThrowsAnyAsync<OperationCanceledException>(() => executer.ExecuteJobAsync(waiting, cancellation.Token));
            }
        }

        [Fact]
        public async Task AG7_InvokeMethod_ResultAndException()
        {
            // WhereAmI appends the id of the process that ran it, so matching the agent's id shows
            // that the call ran in the agent rather than in the test.
            Assert.Equal("x@" + this.agent.ProcessId, await this.client.InvokeFuncAsync<string, string>(TestJob.WhereAmI, "x"));

            var missing = Path.Combine(this.agent.RootPath, "missing.txt");
            // The exception thrown in the agent must come back to the caller as the same type,
            // FileNotFoundException.
            await Assert.ThrowsAsync<FileNotFoundException>(() => this.client.InvokeFuncAsync<string, SlimFileInfo>(FileEx.GetInfo, missing));
        }

        [Fact]
        public async Task AG8_RemoteFileStream_WriteSeekReadResize()
        {
            var path = Path.Combine(this.agent.RootPath, "stream.txt");
            using (var stream = await this.client.OpenFileAsync(path, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
            {
                var data = Encoding.ASCII.GetBytes("hello world");
                stream.Write(data, 0, data.Length);
                Assert.Equal(data.Length, stream.Length);
                // Seeking -5 from the end of the 11 bytes lands at offset 6, the start of "world".
                stream.Seek(-5, SeekOrigin.End);
                var buffer = new byte[5];
                Assert.Equal(5, stream.Read(buffer, 0, 5));
                Assert.Equal("world", Encoding.ASCII.GetString(buffer));
                // Truncating to 5 bytes leaves "hello", which is read straight from disk once the
                // stream is closed.
                stream.SetLength(5);
            }

            Assert.Equal("hello", File.ReadAllText(path));
        }

        [Fact]
        public void AG9_RemoteFileOperations()
        {
            // The files go in a files subfolder, apart from the root where the other tests write.
            FileOperationsScenario.Run(new AgentFileOperations(this.client, this.agent.RootPath), Path.Combine(this.agent.RootPath, "files"));
        }

        [Fact]
        public async Task AG10_UpdateThroughMetaAgent()
        {
            var extensions = Path.Combine(this.agent.RootPath, "Extensions");
            Directory.CreateDirectory(extensions);
            File.WriteAllText(Path.Combine(extensions, "old.upack"), "old");
            // The new package is written in the agent's folder, outside Extensions, so finding it
            // in Extensions afterwards shows that the update copied it.
            var newExtension = Path.Combine(this.agent.Folder, "new.upack");
            File.WriteAllText(newExtension, "new");
            var assembly = typeof(TestJob).Assembly.Location;

            // Judging by the asserts below, the three lists are assemblies to install under
            // Agents, packages to add to Extensions, and extension names to remove.
            using (var meta = new MetaAgentClient(this.agent.Endpoint()))
                await meta.UpdateAgentAsync(AgentType.Hosted, new[] { assembly }, new[] { newExtension }, new[] { "old.upack" });

            Assert.Equal(File.ReadAllBytes(assembly), File.ReadAllBytes(Path.Combine(this.agent.RootPath, "Agents", Path.GetFileName(assembly))));
            Assert.Equal("new", File.ReadAllText(Path.Combine(extensions, "new.upack")));
            Assert.False(File.Exists(Path.Combine(extensions, "old.upack")));

            // The status must reflect the update. Deleting new.upack afterwards keeps the shared
            // agent's extension list empty for the check in AG4_StatusAndRootPath_WithoutKey if
            // that test runs later.
            var status = await this.client.GetAgentStatusAsync();
            Assert.Contains(status.Assemblies, a => a.Name == "Privobex.Tests");
            Assert.Equal(new[] { "new.upack" }, status.Extensions.Select(e => e.Name));
            File.Delete(Path.Combine(extensions, "new.upack"));
        }

        /// <summary>
        /// Fixes the base working directory at the given root through the async override.
        /// </summary>
        private sealed class AgentFileOperations : RemoteFileOperationsExecuter
        {
            private readonly string root;
            public AgentFileOperations(PrivobexAgentClient client, string root) : base(client) => this.root = root;
            public override Task<string> GetBaseWorkingDirectoryAsync() => Task.FromResult(this.root);
        }

        /// <summary>
        /// The class fixture: one agent process for all tests in the class, started when xUnit
        /// first builds the fixture.
        /// </summary>
        public sealed class PlainAgent : IDisposable
        {
            public AgentProcess Process { get; } = new AgentProcess();
            public void Dispose() => this.Process.Dispose();
        }
    }
}
