// Stand-in for the plan engine's compiler (Privobex.ExecutionEngine.Parser): reads the `set` statements of a
// variables script into a statement block.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Privobex.ExecutionEngine.Parser
{
    public sealed class CompilerResult
    {
        internal CompilerResult(ScopedStatementBlock script, IReadOnlyList<string> errors)
        {
            this.Script = script;
            this.Errors = errors;
        }

        public ScopedStatementBlock Script { get; }
        public IReadOnlyList<string> Errors { get; }
    }

    public static class Compiler
    {
        public static CompilerResult Compile(TextReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException(nameof(reader));

            var statements = new List<Statement>();
            var errors = new List<string>();
            foreach (var text in SplitStatements(reader.ReadToEnd()))
            {
                try
                {
                    statements.Add(ParseSet(text));
                }
                catch (FormatException ex)
                {
                    errors.Add(ex.Message);
                }
            }

            return new CompilerResult(errors.Count == 0 ? new ScopedStatementBlock(statements) : null, errors.AsReadOnly());
        }

        private static AssignVariableStatement ParseSet(string text)
        {
            if (!text.StartsWith("set ", StringComparison.Ordinal))
                throw new FormatException("Expected a set statement: " + text);

            int equals = text.IndexOf('=');
            if (equals < 0)
                throw new FormatException("Expected = in: " + text);

            var name = RuntimeVariableName.Parse(text.Substring(4, equals - 4).Trim());
            var value = text.Substring(equals + 1).Trim();
            return new AssignVariableStatement(name, value.StartsWith("\"") ? Unquote(value) : value);
        }

        private static string Unquote(string s)
        {
            if (s.Length < 2 || s[s.Length - 1] != '"')
                throw new FormatException("Unterminated string: " + s);

            var buffer = new StringBuilder();
            for (int i = 1; i < s.Length - 1; i++)
            {
                char c = s[i];
                if (c == '`' && i + 1 < s.Length - 1)
                {
                    c = s[++i];
                    buffer.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c == 't' ? '\t' : c);
                }
                else
                {
                    buffer.Append(c);
                }
            }

            return buffer.ToString();
        }

        private static IEnumerable<string> SplitStatements(string text)
        {
            var current = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted && c == '`' && i + 1 < text.Length)
                {
                    current.Append(c).Append(text[++i]);
                    continue;
                }

                if (c == '"')
                    quoted = !quoted;

                if (c == ';' && !quoted)
                {
                    if (current.ToString().Trim().Length > 0)
                        yield return current.ToString().Trim();
                    current.Clear();
                }
                else
                {
                    current.Append(c);
                }
            }

            if (current.ToString().Trim().Length > 0)
                yield return current.ToString().Trim();
        }
    }
}
