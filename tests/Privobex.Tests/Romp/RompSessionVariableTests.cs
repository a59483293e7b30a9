/*
 * Checks the session-variable store. Names match without regard to case, so setting "FOO" after
 * "Foo" replaces the value and looking up "foo" finds "bar". An unknown name gives null, and a
 * vector-typed name rejects a scalar string.
 */
using System;
using Privobex.ExecutionEngine;
using Privobex.Otter.Tools.Romp.RompExecutionEngine;
using Xunit;

namespace Privobex.Tests.Romp
{
    public sealed class RompSessionVariableTests
    {
        [Fact]
        public void RO1_SessionVariable_IsFoundInAnyLetterCase()
        {
            RompSessionVariable.SetSessionVariable("Foo", "first");
            RompSessionVariable.SetSessionVariable("FOO", "bar");

            var variable = RompSessionVariable.GetSessionVariable(new RuntimeVariableName("foo", RuntimeValueType.Scalar));

            Assert.Equal("bar", variable.GetValue().AsString());
            Assert.Null(RompSessionVariable.GetSessionVariable(new RuntimeVariableName("nothing", RuntimeValueType.Scalar)));
            Assert.Throws<ArgumentException>(() => new RompSessionVariable(new RuntimeVariableName("list", RuntimeValueType.Vector), "x"));
        }
    }
}
