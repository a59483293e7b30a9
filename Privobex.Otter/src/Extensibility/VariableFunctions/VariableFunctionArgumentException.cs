/*
 * Serializable exception for an invalid argument given to a variable function, derived from the
 * general variable-function exception.
 */
using System;
using System.Runtime.Serialization;

namespace Privobex.Otter.Extensibility.VariableFunctions
{
    [Serializable]
    public class VariableFunctionArgumentException : VariableFunctionException
    {
        public VariableFunctionArgumentException()
            : base("An argument has an invalid value.")
        {
        }

        public VariableFunctionArgumentException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// The argument name is appended to the message, e.g. "Bad value." with "x" gives "Bad
        /// value. Argument name: x", so a message without a trailing period runs into it.
        /// </summary>
        public VariableFunctionArgumentException(string message, string argumentName)
            : base(message + " Argument name: " + argumentName)
        {
        }

        public VariableFunctionArgumentException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected VariableFunctionArgumentException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
