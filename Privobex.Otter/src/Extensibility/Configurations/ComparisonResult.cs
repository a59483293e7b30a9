using System.Collections.Generic;
using System.Linq;

namespace Privobex.Otter.Extensibility.Configurations
{
    /// <summary>
    /// Encapsulates the result of comparing two PersistedConfigurations
    /// </summary>
    public sealed class ComparisonResult
    {
        /// <summary>
        /// Initializes an instance of the ComparisonResult class.
        /// </summary>
        /// <param name="differences">The set of Differences to associate with this result.</param>
        public ComparisonResult(IEnumerable<Difference> differences)
        {
            if (differences == null) throw new System.ArgumentNullException(nameof(differences));

            this.Differences = new List<Difference>(differences).AsReadOnly();
        }

        /// <summary>
        /// Gets whether the two configurations have no differences.
        /// </summary>
        public bool AreEqual => this.Differences.Count == 0;
        /// <summary>
        /// A list of the differences between the two results.
        /// </summary>
        public IReadOnlyList<Difference> Differences { get; }

        /// <summary>
        /// Gets a ComparisonResult instance that has no differences.
        /// </summary>
        public static ComparisonResult Identical { get; } = new ComparisonResult(Enumerable.Empty<Difference>());
    }
}
