/*
 * Reads appSettings keys of the form "scope.PropertyName"; for example, TempPath on the "Otter"
 * instance reads "Otter.TempPath".
 */
using System.Configuration;
using System.IO;
using System.Runtime.CompilerServices;

namespace Privobex.Agents
{
    internal sealed class ScopedConfig
    {
        private readonly string scope;

        public ScopedConfig(string scope)
        {
            this.scope = scope;
        }

        public string RootPath => GetValue();
        /// <summary>
        /// Each path falls back to a subfolder of RootPath when its own key is unset. For example,
        /// a RootPath of "X" with no BinariesPath gives "X/Agents", using the platform's separator.
        /// </summary>
        public string BinariesPath => GetValue() ?? Combine(this.RootPath, "Agents");
        public string ExtensionsPath => GetValue() ?? Combine(this.RootPath, "Extensions");
        public string ExtensionsTempPath => GetValue() ?? Combine(this.RootPath, "ExtensionsTemp");
        public string TempPath => GetValue() ?? Combine(this.RootPath, "Temp");

        private string GetValue([CallerMemberName] string key = null)
        {
            return ConfigurationManager.AppSettings[this.scope + "." + key];
        }

        private static string Combine(string path1, string path2)
        {
            // If RootPath is null or empty, the fallback is null rather than a relative path.
            if (string.IsNullOrEmpty(path1))
                return null;
            return Path.Combine(path1, path2);
        }
    }
}
