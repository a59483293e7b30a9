// Stand-in for the plan engine's executer contracts (Privobex.ExecutionEngine.Executer): runtime variables and statement progress.
namespace Privobex.ExecutionEngine.Executer
{
    public interface IRuntimeVariable
    {
        RuntimeVariableName Name { get; }
        RuntimeValue GetValue();
    }

    public sealed class StatementProgress
    {
        public StatementProgress(int? percent)
            : this(percent, null)
        {
        }
        public StatementProgress(string message)
            : this(null, message)
        {
        }
        public StatementProgress(int? percent, string message)
        {
            this.Percent = percent;
            this.Message = message;
        }

        public int? Percent { get; }
        public string Message { get; }
    }
}
