using System;
using System.Linq;

namespace Privobex.Otter.Extensibility.Credentials
{
    public static class CredentialExtensions
    {
        /// <summary>
        /// Returns the credential from this object's CredentialName if it exists, otherwise returns null.
        /// </summary>
        /// <typeparam name="TCredential">Type to cast the credential as.</typeparam>
        /// <param name="obj">Object with a CredentialName.</param>
        /// <returns>The credential, or null.</returns>
        public static TCredential TryGetCredentials<TCredential>(this IHasCredentials<TCredential> obj)
            where TCredential : ResourceCredentials, new()
        {
            if (obj == null)
                throw new ArgumentNullException(nameof(obj));

            var credentialName = CredentialName.TryParse(obj.CredentialName);
            if (credentialName == null)
                return null;

            var credential = Data.DB.Credentials_GetCredentialByName(credentialName.TypeName, credentialName.Name);
            if (credential == null)
                return null;

            return (TCredential)ResourceCredentials.Create(credential);
        }
        /// <summary>
        /// Returns the credential from this object's CredentialName if it exists, otherwise returns null.
        /// </summary>
        /// <param name="obj">Object with a CredentialName.</param>
        /// <returns>The credential, or null.</returns>
        public static ResourceCredentials TryGetCredentials(this IHasCredentials obj)
        {
            if (obj == null)
                throw new ArgumentNullException(nameof(obj));

            var credentialName = CredentialName.TryParse(obj.CredentialName);
            if (credentialName == null)
                return null;

            var credential = Data.DB.Credentials_GetCredentialByName(credentialName.TypeName, credentialName.Name);
            if (credential == null)
                return null;

            return ResourceCredentials.Create(credential);
        }

        public static void SetValues(this IHasCredentials target)
        {
            if (target == null)
                throw new ArgumentNullException(nameof(target));

            var credential = TryGetCredentials(target);
            if (credential == null)
                return;

            foreach (var prop in CredentialMappedProperty.GetCredentialMappedProperties(target.GetType()))
            {
                if (prop.Property.GetValue(target) == null)
                    prop.SetValue(target, credential);
            }

            target.CredentialName = null;
        }
    }
}
