// Stand-in for the plan engine's variable names (Privobex.ExecutionEngine): $scalar, @vector or %map, compared without letter case.
using System;

namespace Privobex.ExecutionEngine
{
    [Serializable]
    public sealed class RuntimeVariableName : IEquatable<RuntimeVariableName>, IComparable<RuntimeVariableName>
    {
        public RuntimeVariableName(string name, RuntimeValueType type)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException(nameof(name));

            this.Name = name;
            this.Type = type;
        }

        public string Name { get; }
        public RuntimeValueType Type { get; }

        public static RuntimeVariableName Parse(string s)
        {
            if (string.IsNullOrEmpty(s) || s.Length < 2)
                throw new FormatException("Invalid variable name: " + s);

            switch (s[0])
            {
                case '$':
                    return new RuntimeVariableName(s.Substring(1), RuntimeValueType.Scalar);
                case '@':
                    return new RuntimeVariableName(s.Substring(1), RuntimeValueType.Vector);
                case '%':
                    return new RuntimeVariableName(s.Substring(1), RuntimeValueType.Map);
                default:
                    throw new FormatException("Invalid variable name: " + s);
            }
        }

        public bool Equals(RuntimeVariableName other) => other != null && this.Type == other.Type && StringComparer.OrdinalIgnoreCase.Equals(this.Name, other.Name);
        public override bool Equals(object obj) => this.Equals(obj as RuntimeVariableName);
        public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(this.Name) ^ (int)this.Type;
        public int CompareTo(RuntimeVariableName other)
        {
            if (other == null)
                return 1;

            int result = StringComparer.OrdinalIgnoreCase.Compare(this.Name, other.Name);
            return result != 0 ? result : this.Type.CompareTo(other.Type);
        }

        public override string ToString() => (this.Type == RuntimeValueType.Scalar ? "$" : this.Type == RuntimeValueType.Vector ? "@" : "%") + this.Name;
    }
}
