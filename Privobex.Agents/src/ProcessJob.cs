using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Privobex.Serialization;

namespace Privobex.Agents
{
    internal sealed class ProcessJob : RemoteJob
    {
        private readonly UTF8Encoding encoding = new UTF8Encoding(false);

        public event EventHandler<ProcessDataReceivedEventArgs> OutputDataReceived;
        public event EventHandler<ProcessDataReceivedEventArgs> ErrorDataReceived;

        public string FileName { get; set; }
        public string Arguments { get; set; }
        public string WorkingDirectory { get; set; }
        public string OutputFileName { get; set; }
        public IDictionary<string, string> EnvironmentVariables { get; set; } = new Dictionary<string, string>();

        public override async Task<object> ExecuteAsync(CancellationToken cancellationToken)
        {
            var startInfo = new RemoteProcessStartInfo
            {
                FileName = this.FileName,
                Arguments = this.Arguments,
                WorkingDirectory = this.WorkingDirectory,
                OutputFileName = this.OutputFileName
            };
            foreach (var v in this.EnvironmentVariables)
                startInfo.EnvironmentVariables[v.Key] = v.Value;

            using (var process = new LocalProcess(startInfo))
            {
                process.OutputDataReceived += (s, e) => this.PostProcessData(0, e.Data);
                process.ErrorDataReceived += (s, e) => this.PostProcessData(1, e.Data);

                process.Start();

                using (cancellationToken.Register(() =>
                {
                    try
                    {
                        process.Terminate();
                    }
                    catch
                    {
                    }
                }))
                {
                    await process.WaitAsync(CancellationToken.None).ConfigureAwait(false);
                    return process.ExitCode;
                }
            }
        }

        private void PostProcessData(byte streamIndex, string data)
        {
            var bytes = new byte[encoding.GetByteCount(data) + 1];
            bytes[0] = streamIndex;
            encoding.GetBytes(data, 0, data.Length, bytes, 1);
            this.Post(bytes);
        }
        public override void Serialize(Stream stream)
        {
            var writer = new BinaryWriter(stream, encoding);
            writer.Write(this.FileName);
            writer.Write(this.Arguments ?? string.Empty);
            writer.Write(this.WorkingDirectory ?? string.Empty);
            writer.Write(this.OutputFileName ?? string.Empty);

            if (this.EnvironmentVariables != null)
            {
                SlimBinaryFormatter.WriteLength(stream, this.EnvironmentVariables.Count);
                foreach (var v in this.EnvironmentVariables)
                {
                    writer.Write(v.Key ?? string.Empty);
                    writer.Write(v.Value ?? string.Empty);
                }
            }
            else
            {
                writer.Write((byte)0);
            }
        }
        public override void Deserialize(Stream stream)
        {
            var reader = new BinaryReader(stream, System.Text.Encoding.UTF8);
            this.FileName = reader.ReadString();
            this.Arguments = reader.ReadString();
            this.WorkingDirectory = reader.ReadString();
            this.OutputFileName = reader.ReadString();
            var count = SlimBinaryFormatter.ReadLength(stream);
            this.EnvironmentVariables = new Dictionary<string, string>(count);
            for (int i = 0; i < count; i++)
            {
                var key = reader.ReadString();
                var value = reader.ReadString();
                this.EnvironmentVariables[key] = value;
            }
        }
        public override void SerializeResponse(Stream stream, object result)
        {
            new BinaryWriter(stream).Write((int)result);
        }
        public override object DeserializeResponse(Stream stream)
        {
            return new BinaryReader(stream).ReadInt32();
        }
        protected override void DataReceived(byte[] data)
        {
            var streamIndex = data[0];
            var output = this.encoding.GetString(data, 1, data.Length - 1);

            if (streamIndex == 0)
                this.OnOutputDataReceived(new ProcessDataReceivedEventArgs(output));
            else
                this.OnErrorDataReceived(new ProcessDataReceivedEventArgs(output));
        }
        private void OnOutputDataReceived(ProcessDataReceivedEventArgs e)
        {
            this.OutputDataReceived?.Invoke(this, e);
        }
        private void OnErrorDataReceived(ProcessDataReceivedEventArgs e)
        {
            this.ErrorDataReceived?.Invoke(this, e);
        }
    }
}
