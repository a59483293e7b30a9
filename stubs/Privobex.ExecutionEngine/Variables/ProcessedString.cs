// Stand-in for the plan engine's processed strings (Privobex.ExecutionEngine.Variables): text split into
// literal parts and @(a, b) array values.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Privobex.ExecutionEngine.Variables
{
    public abstract class TextValue
    {
    }

    public sealed class LiteralTextValue : TextValue
    {
        public LiteralTextValue(string text) => this.Text = text;

        public string Text { get; }

        public override string ToString() => this.Text;
    }

    public sealed class ArrayTextValue : TextValue
    {
        public ArrayTextValue(IEnumerable<ProcessedString> items) => this.Items = items.ToList().AsReadOnly();

        public IReadOnlyList<ProcessedString> Items { get; }

        public override string ToString() => "@(" + string.Join(", ", this.Items) + ")";
    }

    public sealed class ProcessedString
    {
        private ProcessedString(IEnumerable<TextValue> values) => this.Values = values.ToList().AsReadOnly();

        public IReadOnlyList<TextValue> Values { get; }

        public static ProcessedString Parse(string s)
        {
            if (s == null)
                throw new ArgumentNullException(nameof(s));

            var values = new List<TextValue>();
            var literal = new StringBuilder();
            int i = 0;
            while (i < s.Length)
            {
                if (s[i] == '@' && i + 1 < s.Length && s[i + 1] == '(')
                {
                    if (literal.Length > 0)
                    {
                        values.Add(new LiteralTextValue(literal.ToString()));
                        literal.Clear();
                    }

                    int end = FindClosingParen(s, i + 1);
                    values.Add(new ArrayTextValue(SplitItems(s.Substring(i + 2, end - i - 2)).Select(Parse)));
                    i = end + 1;
                }
                else
                {
                    literal.Append(s[i]);
                    i++;
                }
            }

            if (literal.Length > 0)
                values.Add(new LiteralTextValue(literal.ToString()));

            return new ProcessedString(values);
        }

        public override string ToString() => string.Concat(this.Values);

        private static int FindClosingParen(string s, int openIndex)
        {
            int depth = 0;
            char quote = '\0';
            for (int i = openIndex; i < s.Length; i++)
            {
                char c = s[i];
                if (quote != '\0')
                {
                    if (c == quote)
                        quote = '\0';
                }
                else if (c == '"' || c == '\'')
                {
                    quote = c;
                }
                else if (c == '(')
                {
                    depth++;
                }
                else if (c == ')' && --depth == 0)
                {
                    return i;
                }
            }

            throw new FormatException("Unterminated array value: " + s);
        }

        private static IEnumerable<string> SplitItems(string inner)
        {
            if (string.IsNullOrWhiteSpace(inner))
                yield break;

            int depth = 0;
            char quote = '\0';
            var item = new StringBuilder();
            foreach (char c in inner)
            {
                if (quote != '\0')
                {
                    if (c == quote)
                        quote = '\0';
                    else
                        item.Append(c);
                    continue;
                }

                if (c == '"' || c == '\'')
                    quote = c;
                else if (c == ',' && depth == 0)
                {
                    yield return item.ToString().Trim();
                    item.Clear();
                }
                else
                {
                    if (c == '(')
                        depth++;
                    else if (c == ')')
                        depth--;
                    item.Append(c);
                }
            }

            yield return item.ToString().Trim();
        }
    }
}
