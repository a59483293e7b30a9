/*
 * Root of the function hierarchy: each function evaluates itself against an IOtterContext into a
 * RuntimeValue.
 */
using Privobex.ExecutionEngine;

namespace Privobex.Otter.Extensibility.VariableFunctions
{
    public abstract class VariableFunction
    {
        protected VariableFunction() { }

        public abstract RuntimeValue Evaluate(IOtterContext context);
    }
}
