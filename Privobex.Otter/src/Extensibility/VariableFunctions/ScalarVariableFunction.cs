/*
 * Base for functions returning one value: subclasses produce an object, which is turned into its
 * string form.
 */
using Privobex.ExecutionEngine;

namespace Privobex.Otter.Extensibility.VariableFunctions
{
    public abstract class ScalarVariableFunction : VariableFunction
    {
        protected ScalarVariableFunction() { }

        public sealed override RuntimeValue Evaluate(IOtterContext context)
        {
            // A null object yields a null string, which is passed on unchanged.
            return this.EvaluateScalar(context)?.ToString();
        }

        protected abstract object EvaluateScalar(IOtterContext context);
    }
}
