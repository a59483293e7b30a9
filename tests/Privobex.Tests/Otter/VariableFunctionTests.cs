/*
 * Checks that scalar and vector variable functions turn ordinary CLR results into runtime values.
 * A scalar function's int becomes a scalar string. A vector function's items are converted one at
 * a time, and a nested array becomes a vector. The context carries server id 5 from WithServer,
 * which ServerIdFunction returns.
 */
using System.Collections;
using System.Linq;
using Privobex.ExecutionEngine;
using Privobex.Otter;
using Privobex.Otter.Extensibility.VariableFunctions;
using Xunit;

namespace Privobex.Tests.Otter
{
    public sealed class VariableFunctionTests
    {
        [Fact]
        public void SD10_ScalarAndVectorFunctions_EvaluateToRuntimeValues()
        {
            var context = new OtterContext().WithServer(5);

            var scalar = new ServerIdFunction().Evaluate(context);
            var vector = new ListFunction().Evaluate(context);

            Assert.Equal(RuntimeValueType.Scalar, scalar.ValueType);
            Assert.Equal("5", scalar.AsString());
            Assert.Equal(RuntimeValueType.Vector, vector.ValueType);
            var items = vector.AsEnumerable().ToList();
            // 2 becomes "2" and null becomes an empty string. The nested array becomes a vector
            // written as "@(x, y)", so it keeps its type inside the list.
            Assert.Equal(new[] { "a", "2", "", "@(x, y)" }, items.Select(i => i.AsString()));
            Assert.Equal(RuntimeValueType.Vector, items[3].ValueType);
        }

        private sealed class ServerIdFunction : ScalarVariableFunction
        {
            protected override object EvaluateScalar(IOtterContext context) => context.ServerId;
        }

        private sealed class ListFunction : VectorVariableFunction
        {
            /// <summary>
            /// Mixes a string, an int, null and a nested array so that each conversion is
            /// exercised.
            /// </summary>
            protected override IEnumerable EvaluateVector(IOtterContext context) => new object[] { "a", 2, null, new[] { "x", "y" } };
        }
    }
}
