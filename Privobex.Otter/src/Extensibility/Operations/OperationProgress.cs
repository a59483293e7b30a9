/*
 * Holds an operation's progress as an optional percent, an optional message, or both. It wraps a
 * StatementProgress that is visible only inside the assembly and reads Percent and Message from
 * it.
 */
using Privobex.ExecutionEngine.Executer;

namespace Privobex.Otter.Extensibility.Operations
{
    public sealed class OperationProgress
    {
        public OperationProgress(int? percent)
        {
            this.StatementProgress = new StatementProgress(percent);
        }
        public OperationProgress(string message)
        {
            this.StatementProgress = new StatementProgress(message);
        }
        public OperationProgress(int? percent, string message)
        {
            this.StatementProgress = new StatementProgress(percent, message);
        }

        public int? Percent => this.StatementProgress.Percent;
        public string Message => this.StatementProgress.Message;

        internal StatementProgress StatementProgress { get; }
    }
}
