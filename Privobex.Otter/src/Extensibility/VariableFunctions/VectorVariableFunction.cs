/*
 * Base for functions returning a list: subclasses yield any sequence, which is wrapped lazily,
 * item by item, into a list RuntimeValue.
 */
using System.Collections;
using System.Collections.Generic;
using Privobex.ExecutionEngine;

namespace Privobex.Otter.Extensibility.VariableFunctions
{
    public abstract class VectorVariableFunction : VariableFunction
    {
        protected VectorVariableFunction() { }

        /// <summary>
        /// A null sequence becomes an empty list rather than failing.
        /// </summary>
        public sealed override RuntimeValue Evaluate(IOtterContext context) => new RuntimeValue(Wrap(this.EvaluateVector(context) ?? new RuntimeValue[0]));

        protected abstract IEnumerable EvaluateVector(IOtterContext context);

        /// <summary>
        /// Recursive: strings stay scalars even though they are IEnumerable, because the string
        /// check comes first; nested sequences become nested lists, other objects become their
        /// string form, and null becomes an empty string.
        /// </summary>
        private static IEnumerable<RuntimeValue> Wrap(IEnumerable source)
        {
            foreach (var item in source)
            {
                if (item is RuntimeValue)
                    yield return (RuntimeValue)item;
                else if (item is string)
                    yield return new RuntimeValue((string)item);
                else if (item is IEnumerable)
                    yield return new RuntimeValue(Wrap((IEnumerable)item));
                else
                    yield return new RuntimeValue(item?.ToString() ?? string.Empty);
            }
        }
    }
}
