using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security;

namespace Privobex.Otter.Extensibility.Credentials
{
    /// <summary>
    /// A property marked with [MappedCredential] that takes its value from a property of a resource credential.
    /// </summary>
    public sealed class CredentialMappedProperty
    {
        private CredentialMappedProperty(PropertyInfo property, string credentialPropertyName)
        {
            this.Property = property;
            this.CredentialPropertyName = credentialPropertyName;
        }

        public PropertyInfo Property { get; }
        private string CredentialPropertyName { get; }

        public static IEnumerable<CredentialMappedProperty> GetCredentialMappedProperties(Type type)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));

            return from p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                   let a = p.GetCustomAttribute<MappedCredentialAttribute>()
                   where a != null && p.CanWrite
                   select new CredentialMappedProperty(p, a.PropertyName);
        }

        /// <summary>
        /// Copies the credential's mapped property onto this property of the target; a credential that lacks it leaves the target as it is.
        /// </summary>
        public void SetValue(object target, ResourceCredentials credential)
        {
            if (target == null)
                throw new ArgumentNullException(nameof(target));
            if (credential == null)
                throw new ArgumentNullException(nameof(credential));

            var source = credential.GetType().GetProperty(this.CredentialPropertyName, BindingFlags.Public | BindingFlags.Instance);
            if (source == null)
                return;

            object value = source.GetValue(credential);
            if (value is SecureString secure && this.Property.PropertyType == typeof(string))
                value = secure.Unprotect();
            else if (value is string text && this.Property.PropertyType == typeof(SecureString))
                value = text.ToSecureString();

            this.Property.SetValue(target, value);
        }
    }
}
