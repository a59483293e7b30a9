/*
 * Credentials for a ProGet server: a URL, an optional user name and a password that is persisted
 * encrypted and edited as a password field.
 */
using System.ComponentModel;
using System.Security;
using Privobex.Documentation;
using Privobex.Otter.Extensibility;
using Privobex.Otter.Extensibility.Credentials;
using Privobex.Serialization;
using Privobex.Otter.Web.Controls.Extensions;

namespace Privobex.Otter.Extensions.Credentials
{
    [ScriptAlias("ProGet")]
    [DisplayName("ProGet")]
    [Description("Credentials that represent a connection to a ProGet server.")]
    public sealed class ProGetCredentials : ResourceCredentials
    {
        [Persistent]
        [DisplayName("ProGet server URL")]
        [Description("The URL of the ProGet server to connect to.")]
        public string Url { get; set; }

        [Persistent]
        [DisplayName("ProGet user name")]
        [Description("If the feed requires authentication, this user name will be used.")]
        public string UserName { get; set; }

        [Persistent(Encrypted = true)]
        [DisplayName("ProGet password")]
        [Description("If the feed requires authentication, this password will be used.")]
        [FieldEditMode(FieldEditMode.Password)]
        public SecureString Password { get; set; }

        public override RichDescription GetDescription()
        {
            // A null or whitespace-only user name shows just the URL; otherwise it reads as the
            // user name, " on ", then the URL, e.g. admin on the server URL. The password is never
            // shown.
            if (string.IsNullOrWhiteSpace(this.UserName))
                return new RichDescription(new Hilite(this.Url));
            else
                return new RichDescription(new Hilite(this.UserName), " on ", new Hilite(this.Url));
        }
    }
}
