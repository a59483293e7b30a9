/*
 * Base exception for variable-function failures, offering the usual constructors including the one
 * that serialization needs.
 */
using System;
using System.Runtime.Serialization;

namespace Privobex.Otter.Extensibility.VariableFunctions
{
    [Serializable]
    public class VariableFunctionException : Exception
    {
        public VariableFunctionException()
        {
        }

        public VariableFunctionException(string message)
            : base(message)
        {
        }

        public VariableFunctionException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Required so the exception can be rebuilt when it is deserialized.
        /// </summary>
        protected VariableFunctionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
