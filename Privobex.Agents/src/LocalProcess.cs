using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Privobex.IO;

namespace Privobex.Agents
{
    public sealed class LocalProcess : IRemoteProcess, IDisposable
    {
        private Process process;
        private bool started;
        private bool disposed;
        private Task processTask;
        private Stream outputStream;
        private object stateLock = new object();

        public LocalProcess(RemoteProcessStartInfo startInfo)
        {
            if (startInfo == null)
                throw new ArgumentNullException(nameof(startInfo));

            this.process = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = startInfo.FileName,
                    Arguments = startInfo.Arguments,
                    WorkingDirectory = startInfo.WorkingDirectory,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    CreateNoWindow = true
                }
            };

            this.OutputFileName = startInfo.OutputFileName;

            foreach (var v in startInfo.EnvironmentVariables)
                this.process.StartInfo.EnvironmentVariables[v.Key] = v.Value;
        }

        public event EventHandler<ProcessDataReceivedEventArgs> OutputDataReceived;
        public event EventHandler<ProcessDataReceivedEventArgs> ErrorDataReceived;
        public event EventHandler Exited;

        public int? ExitCode
        {
            get
            {
                lock (this.stateLock)
                {
                    if (!this.started || !this.process.HasExited)
                        return null;
                    return this.process.ExitCode;
                }
            }
        }
        public string OutputFileName { get; }
        public async Task WaitAsync(CancellationToken cancellationToken)
        {
            if (!this.started)
                throw new InvalidOperationException("The process has not been started.");

            var cancel = cancellationToken.WaitHandle.AsTask();
            try
            {
                await Task.WhenAny(cancel, processTask).ConfigureAwait(false);
            }
            catch
            {
            }

            cancellationToken.ThrowIfCancellationRequested();
        }
        public void Wait(CancellationToken cancellationToken)
        {
            if (!this.started)
                throw new InvalidOperationException("The process has not been started.");

            var cancel = cancellationToken.WaitHandle.AsTask();
            try
            {
                Task.WhenAny(cancel, processTask).Wait();
            }
            catch
            {
            }

            cancellationToken.ThrowIfCancellationRequested();
        }
        public void Start()
        {
            lock (this.stateLock)
            {
                if (this.started)
                    throw new InvalidOperationException("The process has already been started.");

                if (!string.IsNullOrWhiteSpace(this.OutputFileName))
                {
                    try
                    {
                        this.outputStream = FileEx.Open(this.OutputFileName, FileMode.Create, FileAccess.Write, FileShare.None);
                    }
                    catch (Exception ex)
                    {
                        throw new InvalidOperationException($"Cannot create file {this.OutputFileName} for process output: {ex.Message}");
                    }
                }

                this.process.Start();
                this.started = true;
                this.processTask = Task.Run(this.ReadProcessOutputAsync);
            }
        }
        public void Terminate()
        {
            lock (this.stateLock)
            {
                if (!this.started)
                    throw new InvalidOperationException("The process has not been started.");

                this.process.Kill();
            }
        }
        public void Dispose()
        {
            if (!this.disposed)
            {
                this.process?.Dispose();
                this.outputStream?.Dispose();
                this.disposed = true;
            }
        }

        private void OnErrorDataReceived(ProcessDataReceivedEventArgs e)
        {
            this.ErrorDataReceived?.Invoke(this, e);
        }
        private void OnOutputDataReceived(ProcessDataReceivedEventArgs e)
        {
            OutputDataReceived?.Invoke(this, e);
        }
        private void OnExited(EventArgs e)
        {
            this.Exited?.Invoke(this, e);
        }

        private async Task ReadProcessOutputAsync()
        {
            var outputReader = this.outputStream == null
                ? Task.Run(() => ReadProcessLinesAsync(this.process.StandardOutput, this.OnOutputDataReceived))
                : Task.Run(() => CopyProcessLinesToFileAsync(this.process.StandardOutput, this.outputStream));

            var errorReader = Task.Run(() => ReadProcessLinesAsync(this.process.StandardError, this.OnErrorDataReceived));

            await Task.WhenAll(outputReader, errorReader, this.process.DelayUntilExitAsync()).ConfigureAwait(false);

            this.OnExited(EventArgs.Empty);
        }

        private static async Task ReadProcessLinesAsync(TextReader reader, Action<ProcessDataReceivedEventArgs> raiseEvent)
        {
            string line;
            while ((line = await reader.ReadLineAsync().ConfigureAwait(false)) != null)
            {
                try
                {
                    raiseEvent(new ProcessDataReceivedEventArgs(line));
                }
                catch
                {
                }
            }
        }

        private static async Task CopyProcessLinesToFileAsync(TextReader reader, Stream stream)
        {
            using (var writer = new StreamWriter(stream, PrivobexLib.UTF8Encoding))
            {
                var buffer = new char[4096];
                int read;
                while ((read = await reader.ReadBlockAsync(buffer, 0, buffer.Length).ConfigureAwait(false)) > 0)
                {
                    await writer.WriteAsync(buffer, 0, read).ConfigureAwait(false);
                }
            }
        }
    }
}
