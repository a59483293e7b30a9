/*
 * Checks credential rows in the database, and how ResourceCredentials and IHasCredentials find
 * them by id, by type and name, or by name alone. Each test removes its rows in finally, and the
 * first also removes the environment it created. In the first test, finally calls delete again
 * after the test has already deleted the credential.
 */
using System;
using System.Collections.Generic;
using Privobex.Otter.Data;
using Privobex.Otter.Extensibility.Credentials;
using Privobex.Otter.Extensions.Credentials;
using Privobex.Serialization;
using Xunit;

namespace Privobex.Tests.Data
{
    public class CredentialsTests
    {
        [Fact]
        public void CredentialsAreCreatedReadByIdAndNameAndDeleted()
        {
            // The environment gives the credential a scope, so that reading it back can check
            // Environment_Name.
            var envId = DB.Environments_CreateOrUpdateEnvironment("db7 cred env", null, null);
            var id = DB.Credentials_CreateOrUpdateCredential("db7-cred", envId, "Token", "<Token/>", true);
            try
            {
                var byId = DB.Credentials_GetCredential(id);
                Assert.Equal(new object[] { "db7-cred", "<Token/>", "db7 cred env", true }, new object[] { byId.Credential_Name, byId.Configuration_Xml, byId.Environment_Name, (bool)byId.AllowFunctionAccess_Indicator });
                Assert.Equal(id, DB.Credentials_GetCredentialByName("Token", "db7-cred").Credential_Id);
                // Lookup by name is per type: the same name under the type Other finds nothing.
                Assert.Null(DB.Credentials_GetCredentialByName("Other", "db7-cred"));
                // A second credential with the same name and type must fail, here one given no
                // environment.
                Assert.ThrowsAny<Exception>(() => DB.Credentials_CreateOrUpdateCredential("db7-cred", null, "Token", "<Token/>", false));

                // Delete returns the row it removed, with its id and type name.
                var deleted = DB.Credentials_DeleteCredential(id);
                Assert.Equal(new object[] { id, "Token" }, new object[] { deleted.Credential_Id, deleted.CredentialType_Name });
                Assert.Null(DB.Credentials_GetCredential(id));
            }
            finally
            {
                DB.Credentials_DeleteCredential(id);
                DB.Environments_DeleteEnvironment(envId);
            }
        }

        [Fact]
        public void StoredCredentialsAreCreatedByNameAndIdAndFoundThroughACredentialName()
        {
            var stored = new UsernamePasswordCredentials { UserName = "db7user", Password = "s3cret".ToSecureString() };
            // The credential is stored as the persisted XML of a UsernamePasswordCredentials, so
            // the lookups below can rebuild it, password included.
            var id = DB.Credentials_CreateOrUpdateCredential("db7-login", null, "UsernamePassword", Persistence.SerializeToPersistedObjectXml(stored), false);
            try
            {
                Assert.Equal("db7user:s3cret", Text(ResourceCredentials.Create("UsernamePassword", "db7-login")));
                Assert.Equal("db7user:s3cret", Text(ResourceCredentials.Create(id.Value)));
                // the same secret in separate instances is equal; credentials without a user name or password hash
                Assert.Equal(ResourceCredentials.Create(id.Value), ResourceCredentials.Create("UsernamePassword", "db7-login"));
                // The stored credential and an empty one must count as two distinct set entries.
                Assert.Equal(2, new HashSet<ResourceCredentials> { ResourceCredentials.Create(id.Value), new UsernamePasswordCredentials() }.Count);
                // CredentialName accepts either Type::Name or a bare name. A missing name gives
                // null through TryGetCredentials, while ResourceCredentials.Create throws
                // InvalidOperationException.
                Assert.Equal("db7user:s3cret", Text(new Target { CredentialName = "UsernamePassword::db7-login" }.TryGetCredentials()));
                Assert.Equal("db7user:s3cret", Text(new Target { CredentialName = "db7-login" }.TryGetCredentials()));
                Assert.Null(new Target { CredentialName = "UsernamePassword::db7-missing" }.TryGetCredentials());
                Assert.Throws<InvalidOperationException>(() => ResourceCredentials.Create("UsernamePassword", "db7-missing"));
            }
            finally
            {
                DB.Credentials_DeleteCredential(id);
            }
        }

        /// <summary>
        /// Asserts the type and returns user:password with the password unprotected, so each check
        /// compares one string.
        /// </summary>
        private static string Text(ResourceCredentials credentials)
        {
            var c = Assert.IsType<UsernamePasswordCredentials>(credentials);
            return c.UserName + ":" + c.Password.Unprotect();
        }

        /// <summary>
        /// A minimal IHasCredentials whose only member is the settable name.
        /// </summary>
        private sealed class Target : IHasCredentials
        {
            public string CredentialName { get; set; }
        }
    }
}
