using System;
using System.Collections.Generic;

namespace Privobex.Otter.Extensibility.Scripting.PowerShell
{
    /// <summary>
    /// The base class used for the plan script context's wrapped PowerShell cmdlets.
    /// </summary>
    public abstract class WrappedCmdLet
    {
        /// <summary>
        /// Keys are parameter names, compared case-sensitively by the default comparer, so names
        /// differing only in case count as distinct.
        /// </summary>
        private Dictionary<string, object> parameters = new Dictionary<string, object>();

        /// <summary>
        /// Initializes a new instance of the <see cref="WrappedCmdLet"/> class.
        /// </summary>
        public WrappedCmdLet()
        {
            // The inferred name comes from the runtime type, so a subclass named Get_Item yields
            // "Get-Item".
            this.CmdLetName = InferCmdLetName();
        }

        /// <summary>
        /// Gets or sets the name of the CmdLet.
        /// </summary>
        public virtual string CmdLetName { get; private set; }

        /// <summary>
        /// Adds a parameter to be used when the CmdLet is invoked.
        /// </summary>
        /// <param name="parameterName">The name of the parameter.</param>
        /// <param name="value">The value of the parameter.</param>
        protected void AddParam(string parameterName, object value)
        {
            // Dictionary.Add throws ArgumentException on a duplicate key; it is rethrown with the
            // parameter name and the original as inner exception.
            try
            {
                this.parameters.Add(parameterName, value);
            }
            catch (ArgumentException ex)
            {
                throw new ArgumentException("A parameter named \"" + parameterName + "\" has already been added.", ex);
            }
        }

        /// <summary>
        /// Creates a new wrapped cmdlet with the specified name and parameters.
        /// </summary>
        /// <param name="cmdLetName">Name of the CmdLet.</param>
        /// <param name="cmdLetParameters">The parameters to be used when invoking the CmdLet.</param>
        /// <returns>A new wrapped cmdlet.</returns>
        public static WrappedCmdLet Create(string cmdLetName, params KeyValuePair<string, object>[] cmdLetParameters)
        {
            // CmdLetName has a private setter, and this initializer compiles only because it runs
            // inside WrappedCmdLet; the constructor first infers "CmdLetWrapper", then this
            // overwrites it.
            var cmdlet = new CmdLetWrapper { CmdLetName = cmdLetName };
            // A null params array yields a cmdlet with no parameters; duplicate keys here throw
            // the plain dictionary exception.
            if (cmdLetParameters != null)
            {
                foreach (var param in cmdLetParameters)
                    cmdlet.parameters.Add(param.Key, param.Value);
            }

            return cmdlet;
        }
        private string InferCmdLetName()
        {
            // Every underscore becomes a hyphen because C# type names cannot contain hyphens.
            return this.GetType().Name.Replace("_", "-");
        }

        private sealed class CmdLetWrapper : WrappedCmdLet
        {
        }
    }
}
