/*
 * Credentials holding a BuildMaster host name and an API key; the key is persisted encrypted, and
 * the description shows only the host.
 */
using System.ComponentModel;
using System.Security;
using Privobex.Documentation;
using Privobex.Otter.Extensibility;
using Privobex.Otter.Extensibility.Credentials;
using Privobex.Otter.Web.Controls.Extensions;
using Privobex.Serialization;

namespace Privobex.Otter.Extensions.Credentials
{
    [ScriptAlias("BuildMaster")]
    [DisplayName("BuildMaster")]
    [Description("Credentials that represent a connection to the BuildMaster API.")]
    public sealed class BuildMasterCredentials : ResourceCredentials, IPrivobexProductCredentials
    {
        public BuildMasterCredentials()
        {
        }

        [Persistent]
        [DisplayName("BuildMaster hostname")]
        public string Host { get; set; }

        [Persistent(Encrypted = true)]
        [DisplayName("API key")]
        public SecureString ApiKey { get; set; }

        /// <summary>
        /// Only the host is shown; the API key is never placed in the description.
        /// </summary>
        public override RichDescription GetDescription() => new RichDescription(this.Host);
    }
}
