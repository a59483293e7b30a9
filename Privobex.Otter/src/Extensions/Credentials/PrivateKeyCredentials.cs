/*
 * Credentials for a private key with an optional user name, passphrase and public key. The private
 * key and passphrase are persisted encrypted, and editing goes through a custom editor named by a
 * type string. The description states which parts are set without showing any secret value.
 */
using System;
using System.ComponentModel;
using System.Security;
using Privobex.Documentation;
using Privobex.Otter.Extensibility;
using Privobex.Otter.Extensibility.Credentials;
using Privobex.Otter.Web.Controls.Extensions;
using Privobex.Serialization;

namespace Privobex.Otter.Extensions.Credentials
{
    [ScriptAlias("PrivateKey")]
    [DisplayName("Private Key")]
    [Description("Credentials that reprensent a private key with an optional username and passphrase.")]
    [CustomEditor("Privobex.Otter.Extensions.Credentials.PrivateKeyCredentialsEditor,OtterCoreEx")]
    public sealed class PrivateKeyCredentials : ResourceCredentials
    {
        public PrivateKeyCredentials()
        {
        }

        [Persistent]
        public string UserName { get; set; }
        [Persistent(Encrypted = true)]
        public byte[] PrivateKey { get; set; }
        [Persistent(Encrypted = true)]
        public SecureString Passphrase { get; set; }
        [Persistent]
        public byte[] PublicKey { get; set; }

        public override RichDescription GetDescription()
        {
            var rd = new RichDescription("Private key");
            // Only whether a non-empty passphrase exists is reported, never its content.
            if (this.Passphrase?.Length > 0)
                rd.AppendContent("with passphrase");

            if (this.UserName != null)
                rd.AppendContent(", user: ", new Hilite(this.UserName));

            if (this.PublicKey?.Length > 0)
            {
                try
                {
                    using (var md5 = System.Security.Cryptography.MD5.Create())
                    {
                        // MD5 of the public key bytes as lowercase hex pairs joined by colons,
                        // e.g. bytes 0xAB 0x01 give "ab:01".
                        var fingerprint = BitConverter.ToString(md5.ComputeHash(this.PublicKey)).ToLower().Replace('-', ':');
                        rd.AppendContent(", public key fingerprint: ", fingerprint);
                    }
                }
                catch
                {
                    // A failure while hashing is reported in the description instead of being
                    // thrown.
                    rd.AppendContent(", error generating fingerprint");
                }
            }

            return rd;
        }
    }
}
