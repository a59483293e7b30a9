using System;
using System.Security.Cryptography;
using System.Reflection;
using Privobex.Documentation;
using Privobex.Otter.Data;
using Privobex.Otter.Data.Tables;
using Privobex.Serialization;

namespace Privobex.Otter.Extensibility.Credentials
{
    [SlimSerializable]
    public abstract class ResourceCredentials
    {
        protected ResourceCredentials()
        {
        }

        /// <summary>
        /// Fetches Credentials by name.
        /// </summary>
        /// <typeparam name="TCredential">The type of credentials to retrieve.</typeparam>
        /// <param name="credentialName">Name of the credential.</param>
        /// <returns>Credentials with at specified resource name.</returns>
        /// <exception cref="InvalidOperationException">Credentials with the specified resource name do not exist.</exception>
        public static TCredential Create<TCredential>(string credentialName) where TCredential : ResourceCredentials
        {
            if (string.IsNullOrEmpty(credentialName)) throw new ArgumentNullException(nameof(credentialName));

            return (TCredential)Create(typeof(TCredential).GetCustomAttribute<ScriptAliasAttribute>()?.Alias ?? typeof(TCredential).Name, credentialName);
        }
        /// <summary>
        /// Fetches Credentials by name of the credentials' type.
        /// </summary>
        /// <param name="credentialTypeName">Type name of the credentials.</param>
        /// <param name="credentialName">Name of the credential.</param>
        /// <returns>Credentials with at specified resource name.</returns>
        /// <exception cref="InvalidOperationException">Credentials with the specified resource name do not exist.</exception>
        public static ResourceCredentials Create(string credentialTypeName, string credentialName)
        {
            if (string.IsNullOrEmpty(credentialName)) throw new ArgumentNullException(nameof(credentialName));
            if (string.IsNullOrEmpty(credentialTypeName)) throw new ArgumentNullException(nameof(credentialTypeName));

            var info = DB.Credentials_GetCredentialByName(credentialTypeName, credentialName);
            if (info == null)
                throw new InvalidOperationException($"Could not find a {credentialTypeName} Resource Credentials named \"{credentialName}\"; this error may occur if you renamed a credential. To resolve, edit this item's configuration, ensure a credential is selected, and then save.");

            return ResourceCredentials.Create(info);
        }
        /// <summary>
        /// Fetches Credentials by id.
        /// </summary>
        /// <param name="credentialId">Id of the credentials to retrieve.</param>
        /// <returns>Credentials with specified id.</returns>
        /// <exception cref="InvalidOperationException">Credentials with specified id do not exist.</exception>
        public static ResourceCredentials Create(int credentialId)
        {
            var info = DB.Credentials_GetCredential(credentialId);
            if (info == null)
                throw new InvalidOperationException($"Credential (ID={credentialId}) does not exist.");

            return ResourceCredentials.Create(info);
        }
        /// <summary>
        /// Creates resource credentials from DB.
        /// </summary>
        public static ResourceCredentials Create(Credentials_Extended credentialInfo)
        {
            if (credentialInfo == null)
                throw new ArgumentNullException(nameof(credentialInfo));

            if (credentialInfo.LegacyConfiguration_Bytes != null)
            {
                var xmlBytes = ProtectedData.Unprotect(credentialInfo.LegacyConfiguration_Bytes, null, DataProtectionScope.LocalMachine);
                return (ResourceCredentials)Persistence.DeserializeFromPersistedObjectXml(PrivobexLib.UTF8Encoding.GetString(xmlBytes));
            }
            else
            {
                return (ResourceCredentials)Persistence.DeserializeFromPersistedObjectXml(credentialInfo.Configuration_Xml);
            }
        }

        /// <summary>
        /// Credential description.
        /// </summary>
        public abstract RichDescription GetDescription();
    }
}
