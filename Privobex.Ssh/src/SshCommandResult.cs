using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Privobex.Ssh
{
    /// <summary>
    /// Represents the result of an SSH command.
    /// </summary>
    [Serializable]
    public sealed class SshCommandResult
    {
        internal SshCommandResult(int exitCode, List<string> output, List<string> error)
        {
            this.ExitCode = exitCode;
            this.Output = output.AsReadOnly();
            this.Error = error.AsReadOnly();
        }

        /// <summary>
        /// Gets the exit code of the command.
        /// </summary>
        public int ExitCode { get; }
        /// <summary>
        /// Gets the lines that the command wrote to STDOUT.
        /// </summary>
        public ReadOnlyCollection<string> Output { get; }
        /// <summary>
        /// Gets the lines that the command wrote to STDERR.
        /// </summary>
        public ReadOnlyCollection<string> Error { get; }
    }
}
