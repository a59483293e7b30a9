// Stand-in for the plan engine's statements (Privobex.ExecutionEngine): the action, directive, set and block
// statements that the SDK reads, and the writer that prints set statements as plan text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Privobex.ExecutionEngine
{
    public abstract class Statement
    {
        public virtual void Write(ScriptWriter writer) => throw new NotSupportedException("The stand-in writes set statements only.");
    }

    public sealed class ActionStatement : Statement
    {
        public ActionStatement(string actionName, IEnumerable<KeyValuePair<string, string>> arguments = null, IEnumerable<string> positionalArguments = null, IEnumerable<KeyValuePair<string, RuntimeVariableName>> outArguments = null)
        {
            if (string.IsNullOrEmpty(actionName))
                throw new ArgumentNullException(nameof(actionName));

            this.ActionName = actionName;
            this.Arguments = ToDictionary(arguments);
            this.PositionalArguments = (positionalArguments ?? Enumerable.Empty<string>()).ToList().AsReadOnly();
            this.OutArguments = ToDictionary(outArguments);
        }

        public string ActionName { get; }
        public IReadOnlyDictionary<string, string> Arguments { get; }
        public IReadOnlyList<string> PositionalArguments { get; }
        public IReadOnlyDictionary<string, RuntimeVariableName> OutArguments { get; }

        internal static Dictionary<string, T> ToDictionary<T>(IEnumerable<KeyValuePair<string, T>> items)
        {
            var result = new Dictionary<string, T>(StringComparer.OrdinalIgnoreCase);
            foreach (var item in items ?? Enumerable.Empty<KeyValuePair<string, T>>())
                result[item.Key] = item.Value;
            return result;
        }
    }

    public sealed class ExecutionDirectiveStatement : Statement
    {
        public ExecutionDirectiveStatement(IEnumerable<KeyValuePair<string, string>> flags)
        {
            this.Flags = ActionStatement.ToDictionary(flags);
        }

        public Dictionary<string, string> Flags { get; }
    }

    public sealed class AssignVariableStatement : Statement
    {
        public AssignVariableStatement(RuntimeVariableName variableName, string variableValue)
        {
            this.VariableName = variableName ?? throw new ArgumentNullException(nameof(variableName));
            this.VariableValue = variableValue ?? string.Empty;
        }

        public RuntimeVariableName VariableName { get; }
        public string VariableValue { get; }

        public override void Write(ScriptWriter writer)
        {
            // vector and map values are already expressions such as @(a, b); a scalar is written as a quoted literal
            bool expression = this.VariableName.Type != RuntimeValueType.Scalar && (this.VariableValue.StartsWith("@(") || this.VariableValue.StartsWith("%("));
            writer.WriteLine("set " + this.VariableName + " = " + (expression ? this.VariableValue : ScriptWriter.Quote(this.VariableValue)) + ";");
        }
    }

    public sealed class ScopedStatementBlock : Statement
    {
        public ScopedStatementBlock(IEnumerable<Statement> statements)
        {
            if (statements == null)
                throw new ArgumentNullException(nameof(statements));

            this.Statements = statements.ToList().AsReadOnly();
        }

        public IReadOnlyList<Statement> Statements { get; }

        public override void Write(ScriptWriter writer)
        {
            foreach (var statement in this.Statements)
                statement.Write(writer);
        }
    }

    public sealed class ScriptWriter
    {
        private readonly TextWriter writer;

        public ScriptWriter(TextWriter writer) => this.writer = writer ?? throw new ArgumentNullException(nameof(writer));

        public void WriteLine(string line) => this.writer.WriteLine(line);

        /// <summary>
        /// Returns s as a double-quoted literal; a backtick escapes ", `, $, @, % and line breaks.
        /// </summary>
        public static string Quote(string s)
        {
            var buffer = new StringBuilder("\"");
            foreach (char c in s ?? string.Empty)
            {
                switch (c)
                {
                    case '"':
                    case '`':
                    case '$':
                    case '@':
                    case '%':
                        buffer.Append('`').Append(c);
                        break;
                    case '\n':
                        buffer.Append("`n");
                        break;
                    case '\r':
                        buffer.Append("`r");
                        break;
                    case '\t':
                        buffer.Append("`t");
                        break;
                    default:
                        buffer.Append(c);
                        break;
                }
            }

            return buffer.Append('"').ToString();
        }
    }
}
