/*
 * Specialised argument exception for a required argument that was not supplied to a variable
 * function.
 */
using System;
using System.Runtime.Serialization;

namespace Privobex.Otter.Extensibility.VariableFunctions
{
    [Serializable]
    public class VariableFunctionArgumentMissingException : VariableFunctionArgumentException
    {
        public VariableFunctionArgumentMissingException()
            : base("A required argument is missing.")
        {
        }

        /// <summary>
        /// Example: the name count gives the message Missing argument "count", with no trailing
        /// period.
        /// </summary>
        public VariableFunctionArgumentMissingException(string argumentName)
            : base("Missing argument \"" + argumentName + "\"")
        {
        }

        protected VariableFunctionArgumentMissingException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
