/*
 * Reads the ExecutionPolicy flag of an execution directive statement and maps it to an
 * ExecutionPolicy value. It returns null when the flag is absent or holds unrecognized text.
 */
using System;
using Privobex.ExecutionEngine;
using Privobex.Otter.Extensibility.Operations;

namespace Privobex.Otter.Plans
{
    [Undisclosed]
    public static class StatementExtensions
    {
        public static ExecutionPolicy? GetExecutionPolicy(this ExecutionDirectiveStatement statement)
        {
            if (statement == null)
                throw new ArgumentNullException("statement");

            string policy = statement.Flags.GetValueOrDefault("ExecutionPolicy");
            if (policy == null)
                return null;

            // Matching ignores case, so "OnChange" maps to ExecuteOnChange, while any other text,
            // such as "never", yields null.
            if (string.Equals(policy, "onchange", StringComparison.OrdinalIgnoreCase))
                return ExecutionPolicy.ExecuteOnChange;
            else if (string.Equals(policy, "always", StringComparison.OrdinalIgnoreCase))
                return ExecutionPolicy.AlwaysExecute;
            else
                return null;
        }
    }
}
