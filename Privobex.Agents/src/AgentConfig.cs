/*
 * Reads agent settings from appSettings. CallerMemberName makes each property's own name the key,
 * so renaming a property changes which setting it reads.
 */
using System;
using System.Configuration;
using System.Runtime.CompilerServices;

namespace Privobex.Agents
{
    internal static class AgentConfig
    {
        public static AgentEncryptionMode Encryption
        {
            get
            {
                var value = GetValue();
                if (string.IsNullOrWhiteSpace(value))
                    return AgentEncryptionMode.None;

                // Parsing ignores case. A value that matches no AgentEncryptionMode falls back to
                // None, just like a blank one.
                if (Enum.TryParse<AgentEncryptionMode>(value, true, out var mode))
                    return mode;

                return AgentEncryptionMode.None;
            }
        }
        public static byte[] EncryptionKey
        {
            get
            {
                var value = GetValue();
                if (string.IsNullOrWhiteSpace(value))
                    return null;

                return AgentEndpoint.ParseEncryptionKey(value);
            }
        }
        public static string CertificateName => GetValue();
        public static int Port
        {
            get
            {
                // A missing or non-numeric setting yields 46336. A parsed value is returned
                // without any range check.
                if (int.TryParse(GetValue(), out var value))
                    return value;

                return 46336;
            }
        }
        public static string LogFile => GetValue();

        /// <summary>
        /// These instances read keys prefixed with their scope, for example "Otter.RootPath".
        /// </summary>
        public static ScopedConfig Otter { get; } = new ScopedConfig("Otter");
        public static ScopedConfig BuildMaster { get; } = new ScopedConfig("BuildMaster");

        private static string GetValue([CallerMemberName] string key = null)
        {
            return ConfigurationManager.AppSettings[key];
        }
    }
}
