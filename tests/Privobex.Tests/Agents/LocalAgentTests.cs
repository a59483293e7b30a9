/*
 * Tests the in-process implementations of the agent interfaces for processes, jobs and file
 * operations. It also holds the process scenario that the remote tests reuse by passing a
 * different factory delegate. xUnit builds a new instance for each test and disposes it
 * afterwards, so each test gets its own temp root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Privobex.Agents;
using Privobex.Diagnostics;
using Xunit;

namespace Privobex.Tests.Agents
{
    public sealed class LocalAgentTests : IDisposable
    {
        /// <summary>
        /// The root is not created here; the file operations create folders under it as needed, so
        /// Dispose first checks that it exists.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "privobex-agents-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(this.root))
                Directory.Delete(this.root, true);
        }

        [Fact]
        public async Task AG1_LocalProcess_RelaysOutputErrorAndExitCode()
        {
            await RunProcessScenario(startInfo => new LocalProcess(startInfo));
        }

        [Fact]
        public async Task AG2_LocalJobExecuter_RelaysLogAndResult()
        {
            var job = new TestJob { Text = "hello" };
            var messages = new List<string>();
            // The handler records the level together with the text, so one assertion checks both
            // what the job logged and that it was relayed at Warning.
            job.MessageLogged += (s, e) => messages.Add(e.Level + ":" + e.Message);

            var result = await new LocalJobExecuter().ExecuteJobAsync(job, CancellationToken.None);

            // TestJob upper-cases its text, so hello gives HELLO.
            Assert.Equal("HELLO", result);
            Assert.Equal(new[] { "Warning:got hello" }, messages);
        }

        [Fact]
        public void AG3_LocalFileOperations_OnTempFolder()
        {
            FileOperationsScenario.Run(new TempFolderFileOperations(this.root), this.root);
        }

        /// <summary>
        /// Points the base working directory at the per-test root; the scenario also passes that
        /// same root explicitly.
        /// </summary>
        private sealed class TempFolderFileOperations : LocalFileOperationsExecuter
        {
            private readonly string root;
            public TempFolderFileOperations(string root) => this.root = root;
            public override string GetBaseWorkingDirectory() => this.root;
        }

        /// <summary>
        /// A process through any <see cref="IRemoteProcess"/>: output and error lines, an environment variable, exit code;
        /// then a terminated one, which ends as one that exits.
        /// </summary>
        internal static async Task RunProcessScenario(Func<RemoteProcessStartInfo, IRemoteProcess> create)
        {
            // The shell writes out to stdout, err to stderr and then the variable's value, and
            // exits with 3. The variable is set only through EnvironmentVariables, so from-env on
            // stdout shows that it was passed to the child.
            var startInfo = new RemoteProcessStartInfo { FileName = "/bin/sh", Arguments = "-c \"echo out; echo err >&2; echo $PRIVOBEX_X; exit 3\"" };
            startInfo.EnvironmentVariables["PRIVOBEX_X"] = "from-env";
            var output = new List<string>();
            var errors = new List<string>();
            using (var process = create(startInfo))
            {
                process.OutputDataReceived += (s, e) => output.Add(e.Data);
                process.ErrorDataReceived += (s, e) => errors.Add(e.Data);
                process.Start();
                // The line lists are checked only after the wait and the disposal, by which point
                // every relayed line is expected to have arrived.
                await process.WaitAsync(CancellationToken.None);
                Assert.Equal(3, process.ExitCode);
            }

            Assert.Equal(new[] { "out", "from-env" }, output);
            Assert.Equal(new[] { "err" }, errors);

            // The first output line completes this task, so Terminate is called only once the
            // shell is running; exec makes sleep replace the shell, so it is sleep itself that
            // gets terminated.
            var started = new TaskCompletionSource<bool>();
            using (var process = create(new RemoteProcessStartInfo { FileName = "/bin/sh", Arguments = "-c \"echo started; exec sleep 30\"" }))
            {
                var exited = 0;
                process.OutputDataReceived += (s, e) => started.TrySetResult(true);
                process.Exited += (s, e) => Interlocked.Increment(ref exited);
                process.Start();
                await started.Task;
                process.Terminate();
                using (var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(10)))
                    await process.WaitAsync(timeout.Token);
                // 137 is 128 + 9, the exit status of a process killed by signal 9 (SIGKILL).
                Assert.Equal(137, process.ExitCode);
                // Exited may be raised after WaitAsync returns, so this polls for up to 50 × 100
                // ms = 5 s and then requires exactly one event, neither none nor a duplicate.
                for (var i = 0; i < 50 && exited == 0; i++)
                    await Task.Delay(100);
                Assert.Equal(1, exited);
            }
        }
    }
}
