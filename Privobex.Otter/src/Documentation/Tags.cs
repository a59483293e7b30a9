/*
 * Gathers string constants whose values equal their own names. Because they are const, each value
 * is copied at compile time into any assembly that reads it, so changing one means rebuilding
 * those assemblies.
 */
namespace Privobex.Otter.Documentation
{
    [Undisclosed]
    public static class Tags
    {
        public const string ApplicationPools = "ApplicationPools";
        public const string Credentials = "Credentials";
        public const string DotNet = "DotNet";
        public const string Executions = "Executions";
        public const string Files = "Files";
        public const string IIS = "IIS";
        public const string Otter = "Otter";
        public const string PowerShell = "PowerShell";
        public const string Sites = "Sites";
        public const string Strings = "Strings";
        public const string Variables = "Variables";
        public const string Network = "Network";
        public const string Services = "Services";
        public const string Hdars = "Hdars";
        public const string Servers = "Servers";
        public const string ProGet = "ProGet";
    }
}
