/*
 * Holds short display labels as constants, most sharing their names with the description constants
 * in CommonDescriptions.
 */
namespace Privobex.Documentation
{
    [Undisclosed]
    public static class CommonNames
    {
        public const string SourceDirectory = "Source directory";
        public const string TargetDirectory = "Target directory";
        /// <summary>
        /// OutputDirectory, IncludeFiles and ExcludeFiles have no same-named CommonDescriptions
        /// constant; the include and exclude texts there are IncludeMask and ExcludeMask.
        /// </summary>
        public const string OutputDirectory = "Output directory";
        public const string IncludeFiles = "Include files";
        public const string ExcludeFiles = "Exclude files";
        public const string VerboseLogging = "Verbose logging";
        public const string Overwrite = "Overwrite";
        /// <summary>
        /// Key, ExpectedValue and Credentials hold full sentences identical to the
        /// CommonDescriptions constants of the same names, not short labels like the rest.
        /// </summary>
        public const string Key = "The configuration key name represented by the ensuring operation.";
        public const string ExpectedValue = "The expected value used by the ensuring operation that causes the Configure operation to run if it does not match the value returned from the Collect phase.";
        public const string Exists = "Exists";
        public const string RaftName = "Raft name";
        public const string AssetType = "Asset type";
        public const string Credentials = "The name of the credentials to use for this operation. If credentials are not unique solely by name in the system, they must be fully qualified with the scope resolution operator (i.e. ::).";
    }
}
