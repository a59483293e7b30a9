/*
 * Credentials made of a user name and an encrypted password, with value equality: two instances
 * compare equal when their user names match ignoring case and their unprotected passwords match
 * exactly. GetHashCode follows the same rules, so instances can serve as dictionary keys.
 */
using System;
using System.ComponentModel;
using System.Security;
using Privobex.Documentation;
using Privobex.Otter.Extensibility;
using Privobex.Otter.Extensibility.Credentials;
using Privobex.Serialization;
using Privobex.Otter.Web.Controls.Extensions;

namespace Privobex.Otter.Extensions.Credentials
{
    [ScriptAlias("UsernamePassword")]
    [DisplayName("Username & Password")]
    [Description("Credentials that represent a username and password, such as a Windows domain account.")]
    public sealed class UsernamePasswordCredentials : ResourceCredentials, IEquatable<UsernamePasswordCredentials>
    {
        public UsernamePasswordCredentials()
        {
        }

        [Persistent]
        [Description("For use with Windows, the username should be fully-qualified either with the NETBIOS name (i.e. DOMAIN\\user) or FQDN (i.e. user@domain).")]
        [DisplayName("User name")]
        public string UserName { get; set; }

        [Persistent(Encrypted = true)]
        [FieldEditMode(FieldEditMode.Password)]
        public SecureString Password { get; set; }

        public override RichDescription GetDescription() => new RichDescription(this.UserName);

        public bool Equals(UsernamePasswordCredentials other) => Equals(this, other);
        public override bool Equals(object obj) => Equals(this, obj as UsernamePasswordCredentials);
        /// <summary>
        /// The name is hashed ignoring case and the password ordinally, matching Equals so equal
        /// objects hash alike; a null part hashes as an empty string.
        /// </summary>
        public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(this.UserName ?? string.Empty) ^ StringComparer.Ordinal.GetHashCode(this.Password?.Unprotect() ?? string.Empty);

        private static bool Equals(UsernamePasswordCredentials x, UsernamePasswordCredentials y)
        {
            // The same reference, including both being null, is equal; exactly one null is not.
            if (ReferenceEquals(x, y))
                return true;
            if (x == null || y == null)
                return false;

            return StringComparer.OrdinalIgnoreCase.Equals(x.UserName, y.UserName)
                && StringComparer.Ordinal.Equals(x.Password?.Unprotect(), y.Password?.Unprotect());
        }
    }
}
