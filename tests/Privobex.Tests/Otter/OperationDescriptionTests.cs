/*
 * Checks how plan statements turn into an operation's description, its input hash and its
 * execution policy. GetDescription maps the positional argument to the DefaultProperty and named
 * arguments to properties through ScriptAlias. It fills unset properties from DefaultValue and
 * then calls the operation's own GetDescription. The hash test builds the same input state each
 * time and changes one input; the policy test reads the ExecutionPolicy flag of an execution
 * directive.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using Privobex.Documentation;
using Privobex.ExecutionEngine;
using Privobex.Otter.Extensibility;
using Privobex.Otter.Extensibility.Operations;
using Privobex.Otter.Plans;
using Xunit;

namespace Privobex.Tests.Otter
{
    public sealed class OperationDescriptionTests
    {
        [Fact]
        public void SD6_Description_FromDefaultNamedAndDefaultValueArguments()
        {
            // "world" is positional and goes to Name through DefaultProperty. "Greeting" reaches
            // Text through its alias. The Names list contains a quoted element that has a comma in
            // it.
            var statement = new ActionStatement("Greet", new Dictionary<string, string> { ["Greeting"] = "hello", ["Names"] = "@(ann, \"bo, b\")" }, new[] { "world" });

            var description = Operation.GetDescription(typeof(GreetOperation), statement);

            // Mark was never given, so "!" comes from its DefaultValue.
            Assert.Equal("Greet world with hello!", description.ShortDescription.ToString());
            // The list parses into "ann" and "bo, b", because the quoted comma stays inside its
            // element; the two are joined with "+".
            Assert.Equal("also ann+bo, b", description.LongDescription.ToString());
            var html = new StringWriter();
            description.ShortDescription.WriteHtml(html);
            // Hilite renders as a span with class "hilite" in HTML, while ToString shows plain
            // text.
            Assert.Equal("Greet <span class=\"hilite\">world</span> with hello!", html.ToString());
        }

        [Fact]
        public void SD6_InputHash_ChangesOnlyWithTheInputs()
        {
            // The properties are always added in the same order, so only the arguments change the
            // hash.
            byte[] Hash(string greeting, params RuntimeValue[] positional)
            {
                var state = new OperationInputState();
                foreach (var value in positional)
                    state.AddPositional(value);
                state.AddProperty("Names", new RuntimeValue(new RuntimeValue[] { "ann", "bo" }));
                state.AddProperty("Greeting", greeting);
                return state.ComputeHash();
            }

            Assert.Equal(Hash("hello", "world"), Hash("hello", "world"));
            Assert.NotEqual(Hash("hello", "world"), Hash("hi", "world"));
            // Inputs are compared case-sensitively: "world" and "World" give different hashes.
            Assert.NotEqual(Hash("hello", "world"), Hash("hello", "World"));
        }

        [Fact]
        public void SD6_ExecutionPolicy_FromDirectiveFlags()
        {
            // A null flag builds the directive with no argument dictionary at all.
            ExecutionPolicy? Policy(string flag) => new ExecutionDirectiveStatement(flag == null ? null : new Dictionary<string, string> { ["ExecutionPolicy"] = flag }).GetExecutionPolicy();

            Assert.Equal(ExecutionPolicy.AlwaysExecute, Policy("Always"));
            // The flag is matched without regard to case, so "onchange" gives ExecuteOnChange.
            Assert.Equal(ExecutionPolicy.ExecuteOnChange, Policy("onchange"));
            // An unknown flag gives null, just as a missing one does.
            Assert.Null(Policy("sometimes"));
            Assert.Null(Policy(null));
        }

        [DefaultProperty(nameof(Name))]
        private sealed class GreetOperation : ExecuteOperation
        {
            public string Name { get; set; }
            [ScriptAlias("Greeting")]
            public string Text { get; set; }
            [DefaultValue("!")]
            public string Mark { get; set; }
            [ScriptAlias("Names")]
            public string[] Others { get; set; }

            public override Task ExecuteAsync(IOperationExecutionContext context) => Complete;

            /// <summary>
            /// The config indexer looks properties up by name; Others holds a string array and is
            /// cast back to one.
            /// </summary>
            protected override ExtendedRichDescription GetDescription(IOperationConfiguration config)
            {
                return new ExtendedRichDescription(
                    new RichDescription("Greet ", new Hilite(config[nameof(Name)]), " with ", config[nameof(Text)], config[nameof(Mark)]),
                    new RichDescription("also ", string.Join("+", (string[])config[nameof(Others)]))
                );
            }
        }
    }
}
