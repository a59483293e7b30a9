/*
 * Credentials holding the host name of another Otter installation and an API key; the key is
 * persisted encrypted, and the description shows only the host.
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
    [ScriptAlias("Otter")]
    [DisplayName("Otter")]
    [Description("Credentials that represent a connection to the API in another installation of Otter.")]
    public sealed class OtterCredentials : ResourceCredentials, IPrivobexProductCredentials
    {
        public OtterCredentials()
        {
        }

        [Persistent]
        [DisplayName("Otter hostname")]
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
