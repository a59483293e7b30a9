/*
 * Starts a real agent process for a test and tears it down again. The constructor builds a folder
 * holding the needed assemblies and a generated config, picks a port, launches the program, and
 * blocks until the program's first output line says it is listening. Dispose kills the process and
 * deletes the folder. Folder, RootPath and Port are fixed once the constructor returns, and tests
 * use them to reach the agent and to check the files it writes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security;
using Privobex.Agents;

namespace Privobex.Tests.Agents
{
    /// <summary>
    /// Runs the agent program (Privobex.Agent.exe under Mono) from a temp folder, with its own config: a free
    /// loopback port, optionally AES with a key, and Otter.RootPath in that folder (or empty, as shipped). This test assembly is copied
    /// beside it so that the agent can load the test's jobs and methods.
    /// </summary>
    public sealed class AgentProcess : IDisposable
    {
        private readonly Process process;

        public AgentProcess(byte[] key = null, bool emptyRootPath = false)
        {
            // A new GUID per instance keeps agents that run at the same time from sharing a
            // folder, and Dispose uses the folder's existence to tell whether it has already run.
            this.Folder = Path.Combine(Path.GetTempPath(), "privobex-agent-" + Guid.NewGuid().ToString("N"));
            this.RootPath = Path.Combine(this.Folder, "root");
            Directory.CreateDirectory(this.RootPath);
            // Each of these types must come from a different assembly, because File.Copy without
            // overwrite throws when the target file already exists.
            foreach (var type in new[] { typeof(Program), typeof(AgentListener), typeof(Privobex.IO.FileEx), typeof(AgentProcess) })
                File.Copy(type.Assembly.Location, Path.Combine(this.Folder, Path.GetFileName(type.Assembly.Location)));

            // Binding to port 0 makes the OS choose a free loopback port; its number is read and
            // the listener is released so the agent can bind it from its config.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            this.Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            // SecurityElement.Escape keeps a temp path containing characters such as & or < valid
            // inside the XML attribute. The key goes in only as the text from FormatEncryptionKey,
            // and emptyRootPath writes an empty Otter.RootPath.
            File.WriteAllText(Path.Combine(this.Folder, "Privobex.Agent.exe.config"), $@"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration><appSettings>
  <add key=""ListenAddress"" value=""127.0.0.1"" />
  <add key=""Port"" value=""{this.Port}"" />
  <add key=""Encryption"" value=""{(key == null ? "None" : "Aes")}"" />
  <add key=""EncryptionKey"" value=""{(key == null ? "" : AgentEndpoint.FormatEncryptionKey(key))}"" />
  <add key=""Otter.RootPath"" value=""{(emptyRootPath ? "" : SecurityElement.Escape(this.RootPath))}"" />
</appSettings></configuration>");

            var startInfo = new ProcessStartInfo("mono", "Privobex.Agent.exe")
            {
                WorkingDirectory = this.Folder,
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            // MONO_IOMAP=all lets Mono map Windows-style paths, such as backslash separators, onto
            // the file system; the file scenario passes paths like sub\b.txt.
            startInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
            this.process = Process.Start(startInfo);

            // Only the first output line is read, with a 30 second limit. A timeout, the end of
            // the stream (null) or any other first line disposes the half-started agent before
            // throwing, so neither the process nor the folder is left behind.
            var started = this.process.StandardOutput.ReadLineAsync();
            if (!started.Wait(TimeSpan.FromSeconds(30)) || started.Result == null || !started.Result.StartsWith("Agent listening"))
            {
                this.Dispose();
                throw new InvalidOperationException("The agent did not start.");
            }
        }

        public string Folder { get; }
        public string RootPath { get; }
        public int Port { get; }
        public int ProcessId => this.process.Id;

        public AgentEndpoint Endpoint(byte[] key = null) => new AgentEndpoint("127.0.0.1", this.Port, key);

        public void Dispose()
        {
            // A missing folder means Dispose already ran, so a second call, as when a test
            // disposes an agent that a using block disposes again, returns at once.
            if (!Directory.Exists(this.Folder))
                return;
            // HasExited and Kill can throw InvalidOperationException once the process is gone;
            // that exception is ignored so that cleanup still reaches the folder delete.
            try
            {
                if (!this.process.HasExited)
                    this.process.Kill();
                // The wait lets the agent exit, and so release the files it holds in the folder,
                // before the folder is deleted.
                this.process.WaitForExit();
            }
            catch (InvalidOperationException)
            {
            }
            this.process.Dispose();
            Directory.Delete(this.Folder, true);
        }
    }
}
