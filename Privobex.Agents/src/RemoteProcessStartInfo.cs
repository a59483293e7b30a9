using System.Collections.Generic;

namespace Privobex.Agents
{
    /// <summary>
    /// What to start: the program, its arguments, working directory, environment variables, and optionally a
    /// file that receives its output.
    /// </summary>
    public sealed class RemoteProcessStartInfo
    {
        public string FileName { get; set; }
        public string Arguments { get; set; }
        public string WorkingDirectory { get; set; }
        public string OutputFileName { get; set; }
        public IDictionary<string, string> EnvironmentVariables { get; } = new Dictionary<string, string>();
    }
}
