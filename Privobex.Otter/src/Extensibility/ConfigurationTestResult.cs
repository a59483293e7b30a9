using System;
using System.Collections.Generic;
using System.Linq;

namespace Privobex.Otter.Extensibility
{
    /// <summary>
    /// Represents a result from either a compile- or run-time configuration test.
    /// </summary>
    [Serializable]
    public sealed class ConfigurationTestResult
    {
        /// <summary>
        /// Represents a successful test result.
        /// </summary>
        public static readonly ConfigurationTestResult Success = new ConfigurationTestResult();

        private readonly string[] errors;

        private ConfigurationTestResult() { }

        private ConfigurationTestResult(string[] errors)
        {
            this.errors = errors;
        }

        /// <summary>
        /// Creates a failed ConfigurationTestResult.
        /// </summary>
        /// <param name="errorMessage">The error message.</param>
        /// <returns>A failed result.</returns>
        public static ConfigurationTestResult Failure(string errorMessage)
        {
            return new ConfigurationTestResult(new[] { errorMessage ?? string.Empty });
        }

        /// <summary>
        /// Creates a failed ConfigurationTestResult.
        /// </summary>
        /// <param name="errorMessages">The error messages.</param>
        /// <returns>A failed result.</returns>
        /// <exception cref="ArgumentNullException">If <paramref name="errorMessages"/> is null.</exception>
        public static ConfigurationTestResult Failure(IEnumerable<string> errorMessages)
        {
            if (errorMessages == null)
                throw new ArgumentNullException(nameof(errorMessages));

            return new ConfigurationTestResult(errorMessages.Select(m => m ?? string.Empty).ToArray());
        }

        /// <summary>
        /// Creates a failed ConfigurationTestResult.
        /// </summary>
        /// <param name="errorMessages">The error messages.</param>
        /// <returns>A failed result.</returns>
        /// <exception cref="ArgumentNullException">If <paramref name="errorMessages"/> is null.</exception>
        public static ConfigurationTestResult Failure(params string[] errorMessages)
        {
            return Failure(errorMessages.AsEnumerable());
        }

        public override string ToString()
        {
            if (this.errors == null || this.errors.Length == 0)
                return string.Empty;
            else
                return string.Join(Environment.NewLine, this.errors);
        }
    }
}
