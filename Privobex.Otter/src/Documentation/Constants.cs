/*
 * Holds shared text for documenting operation properties. One class gives longer descriptions and
 * the other gives short display labels. Most members share a name across the two classes, so a
 * property can take its label and its description from matching fields. Both classes are static
 * and hold only const strings, so their values are fixed at compile time and copied into any
 * assembly that uses them. After editing a value, rebuild those assemblies for the change to show.
 */
using Privobex.Diagnostics;

namespace Privobex.Otter.Documentation
{
    /// <summary>
    /// Tagged with the Undisclosed attribute from the diagnostics namespace, as CommonNames is
    /// below.
    /// </summary>
    [Undisclosed]
    public static class CommonDescriptions
    {
        public const string SourceDirectory = "The source directory used for the operation. The default is the working directory of the agent.";
        public const string TargetDirectory = "The directory of the operation's output.";
        /// <summary>
        /// IncludeMask and ExcludeMask pair with IncludeFiles and ExcludeFiles in CommonNames, so
        /// matching by field name does not link them.
        /// </summary>
        public const string IncludeMask = "Specifies the files to include for the operation. The default is *. To learn more about masking, visit the Masking documentation on the privobex.com website.";
        public const string ExcludeMask = "Specifies the files to exclude for the operation. To learn more about masking, visit the Masking documentation on the privobex.com website.";
        public const string VerboseLogging = "When set to true, the operation will write to the logs more aggressively than normal. The default is false.";
        public const string Overwrite = "When set to true, instructs the operation to overwrite target files. The default is false.";
        public const string Key = "The configuration key name represented by the ensuring operation.";
        public const string ExpectedValue = "The expected value used by the ensuring operation that causes the Configure operation to run if it does not match the value returned from the Collect phase.";
        /// <summary>
        /// The text gives a default of true, and says that false means the object is removed from
        /// the server.
        /// </summary>
        public const string Exists = "Determines whether the configuration described by the ensuring operation should exist on the server. The default value is true. Ensuring operations with this value set to false will cause the object to be removed from the server.";
        public const string RaftName = "The name of the raft used for the target of an operation. If no raft is specified, the default raft in context will be used.";
        /// <summary>
        /// The valid values and the File fallback are only described here; no code in this file
        /// checks or applies them.
        /// </summary>
        public const string AssetType = "The item type of the asset. If no type is specified, the \"File\" type will be used. Valid values are ServerConfigurationPlan, RoleConfigurationPlan, OrchestrationPlan, TemplatePlan, Script, and File.";
        public const string Credentials = "The name of the credentials to use for this operation. If credentials are not unique solely by name in the system, they must be fully qualified with the scope resolution operator (i.e. ::).";
    }

    /// <summary>
    /// Labels meant to go with the CommonDescriptions texts; OutputDirectory has no matching
    /// description field there.
    /// </summary>
    [Undisclosed]
    public static class CommonNames
    {
        public const string SourceDirectory = "Source directory";
        public const string TargetDirectory = "Target directory";
        public const string OutputDirectory = "Output directory";
        public const string IncludeFiles = "Include files";
        public const string ExcludeFiles = "Exclude files";
        public const string VerboseLogging = "Verbose logging";
        public const string Overwrite = "Overwrite";
        public const string Key = "The configuration key name represented by the ensuring operation.";
        public const string ExpectedValue = "The expected value used by the ensuring operation that causes the Configure operation to run if it does not match the value returned from the Collect phase.";
        public const string Exists = "Exists";
        public const string RaftName = "Raft name";
        public const string AssetType = "Asset type";
        public const string Credentials = "The name of the credentials to use for this operation. If credentials are not unique solely by name in the system, they must be fully qualified with the scope resolution operator (i.e. ::).";
    }
}
