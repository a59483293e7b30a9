// Stand-in for the plan engine's runtime values (Privobex.ExecutionEngine): a scalar, vector or map value.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Privobex.ExecutionEngine
{
    public enum RuntimeValueType
    {
        Scalar,
        Vector,
        Map
    }

    [Serializable]
    public struct RuntimeValue
    {
        private readonly string scalar;
        private readonly RuntimeValue[] vector;
        private readonly Dictionary<string, RuntimeValue> map;

        public RuntimeValue(string value)
        {
            this.scalar = value;
            this.vector = null;
            this.map = null;
            this.ValueType = RuntimeValueType.Scalar;
        }
        public RuntimeValue(IEnumerable<RuntimeValue> values)
        {
            if (values == null)
                throw new ArgumentNullException(nameof(values));

            this.scalar = null;
            this.vector = values.ToArray();
            this.map = null;
            this.ValueType = RuntimeValueType.Vector;
        }
        public RuntimeValue(IDictionary<string, RuntimeValue> values)
        {
            if (values == null)
                throw new ArgumentNullException(nameof(values));

            this.scalar = null;
            this.vector = null;
            this.map = new Dictionary<string, RuntimeValue>(values, StringComparer.OrdinalIgnoreCase);
            this.ValueType = RuntimeValueType.Map;
        }

        public static implicit operator RuntimeValue(string value) => new RuntimeValue(value);

        public RuntimeValueType ValueType { get; }

        public string AsString()
        {
            switch (this.ValueType)
            {
                case RuntimeValueType.Vector:
                    return "@(" + string.Join(", ", this.vector.Select(v => v.AsString())) + ")";
                case RuntimeValueType.Map:
                    return "%(" + string.Join(", ", this.map.Select(p => p.Key + ": " + p.Value.AsString())) + ")";
                default:
                    return this.scalar ?? string.Empty;
            }
        }
        public IEnumerable<RuntimeValue> AsEnumerable()
        {
            if (this.ValueType != RuntimeValueType.Vector)
                throw new InvalidOperationException("The value is not a vector.");

            return this.vector;
        }
        public IDictionary<string, RuntimeValue> AsDictionary()
        {
            if (this.ValueType != RuntimeValueType.Map)
                throw new InvalidOperationException("The value is not a map.");

            return new Dictionary<string, RuntimeValue>(this.map, StringComparer.OrdinalIgnoreCase);
        }

        public override string ToString() => this.AsString();
    }
}
