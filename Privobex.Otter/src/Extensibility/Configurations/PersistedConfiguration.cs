/*
 * Base class for configurations that are stored as persisted-object XML and compared against each
 * other to report drift. The storage key is built from the values of properties marked with
 * ConfigurationKeyAttribute. PersistAsync serializes the object, or stores null for an
 * IExistential that does not exist, and then passes the key and XML to
 * ConfigurationPersistenceContext. Compare goes through the persistent properties one by one and
 * yields a Difference for each mismatch, masking sensitive values. Describe and
 * GetPropertiesForDisplay turn the same properties into name/value text for display.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Threading.Tasks;
using Privobex.Diagnostics;
using Privobex.Documentation;
using Privobex.Otter.Data;
using Privobex.Otter.Data.Domains;
using Privobex.Otter.Data.Tables;
using Privobex.Serialization;

namespace Privobex.Otter.Extensibility.Configurations
{
    /// <summary>
    /// Encapsulates a configuration of server software or settings.
    /// </summary>
    [Serializable]
    [SlimSerializable]
    public abstract class PersistedConfiguration
    {
        private const int MaxComparisonDepth = 50;

        /// <summary>
        /// Initializes a new instance of the <see cref="PersistedConfiguration" /> class.
        /// </summary>
        protected PersistedConfiguration()
        {
        }

        /// <summary>
        /// Gets a unique, short display name of the configuration type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual string ConfigurationTypeName => this.GetType().GetCustomAttribute<DisplayNameAttribute>()?.DisplayName;
        /// <summary>
        /// Gets the unique key that defines the configuration type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual string ConfigurationKey
        {
            get
            {
                // Joins key property values with "::" in the order Persistence returns them, so
                // Name="web" and Port=80 give "web::80". A null value becomes an empty segment, as
                // in "::80". With no key properties the result is "", which PersistInternalAsync
                // rejects.
                return string.Join("::", Persistence.GetPersistentProperties(this.GetType())
                    .Where(p => Attribute.IsDefined(p, typeof(ConfigurationKeyAttribute)))
                    .Select(p => p.GetValue(this)?.ToString()));
            }
        }

        /// <summary>
        /// Gets the properties to display in the Otter UI in name/value pairs.
        /// </summary>
        [Obsolete("Implement GetPropertiesForDisplay instead", true)]
        public virtual IDictionary<string, string> GetProperties()
        {
            // The legacy entry point always hides encrypted values.
            return this.GetPropertiesForDisplay(true);
        }
        public virtual IDictionary<string, string> GetPropertiesForDisplay(bool hideEncrypted)
        {
            // Properties whose value is null are left out. If two properties share a display name,
            // Add throws.
            var properties = new Dictionary<string, string>();

            foreach (var prop in Persistence.GetPersistentProperties(this.GetType()))
            {
                string name = prop.GetCustomAttribute<DisplayNameAttribute>()?.DisplayName ?? prop.Name;
                object value = prop.GetValue(this);
                if (value != null)
                {
                    var secureString = value as SecureString;
                    if (secureString != null)
                    {
                        // SecureString values are masked when hideEncrypted is true; otherwise
                        // their plain text is returned.
                        if (hideEncrypted)
                            value = "«encrypted»";
                        else
                            value = secureString.Unprotect();
                    }
                    else if (hideEncrypted && prop.GetCustomAttribute<PersistentAttribute>().Encrypted)
                    {
                        value = "«encrypted»";
                    }

                    properties.Add(name, value.ToString());
                }
            }

            return properties;
        }
        /// <summary>
        /// Gets whether the configuration has encrypted (i.e. sensitive) properties.
        /// </summary>
        public virtual bool HasEncryptedProperties => Persistence.GetPersistentProperties(this.GetType()).Any(p => p.GetCustomAttribute<PersistentAttribute>().Encrypted || p.PropertyType == typeof(SecureString));

        /// <summary>
        /// Given another configuration of the same type, compares the properties of this configuration to
        /// the other to determine if they are different.
        /// </summary>
        /// <param name="other">The other instance to compare against.</param>
        /// <returns>The result of the comparison, including any differences.</returns>
        public virtual ComparisonResult Compare(PersistedConfiguration other)
        {
            // Types must match exactly, so a derived configuration cannot be compared with its
            // base type.
            if (this.GetType() != other.GetType()) throw new InvalidOperationException("Cannot compare configurations of different types using the default comparison method.");

            // optimization for "existence" so we don't check every single property
            var templateExistence = this as IExistential;
            if (templateExistence != null)
            {
                var actualExistence = other as IExistential;
                // If both sides report that they do not exist, they count as identical and no
                // properties are compared. If only one side exists, the full comparison runs.
                if (!templateExistence.Exists && !actualExistence.Exists) return ComparisonResult.Identical;
            }

            // DefaultCompare yields its results lazily. ComparisonResult copies them into a list,
            // so the whole comparison runs here.
            return new ComparisonResult(DefaultCompare(this, other));
        }

        /// <summary>
        /// Persist the configration to the configuration database.
        /// </summary>
        /// <param name="context">Persistence context.</param>
        [Obsolete("Use PersistAsync instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void Persist(ConfigurationPersistenceContext context)
        {
            // Blocks until the internal async persist finishes.
            this.PersistInternalAsync(context).WaitAndUnwrapExceptions();
        }
        /// <summary>
        /// Persist the configration to the configuration database.
        /// </summary>
        /// <param name="context">Persistence context.</param>
        public virtual Task PersistAsync(ConfigurationPersistenceContext context)
        {
            if (context == null) throw new ArgumentNullException(nameof(context));

            // Reflection finds out whether a subclass declares its own Persist. If it does, that
            // override runs synchronously and a completed task is returned, so older overrides are
            // still honoured.
            if (this.GetType().GetMethod("Persist").DeclaringType != typeof(PersistedConfiguration))
            {
                this.Persist(context);
                return PrivobexLib.NullTask;
            }

            return this.PersistInternalAsync(context);
        }

        public static RichDescription Describe(ServerConfigurations_Extended data)
        {
            // A null row or null configuration XML yields a fixed "does not exist" description
            // instead of a deserialization.
            if (data?.ServerConfiguration_Configuration == null)
                return new RichDescription("configuration does not exist");

            var config = (PersistedConfiguration)Persistence.DeserializeFromPersistedObjectXml(data.ServerConfiguration_Configuration);

            // Only properties with PersistentAttribute are shown. Values flagged Encrypted are
            // masked and null values are dropped.
            var properties = config.GetType().GetProperties()
                .Where(p => p.GetCustomAttribute<PersistentAttribute>() != null)
                .Select(p => new
                {
                    Name = p.GetCustomAttribute<DisplayNameAttribute>()?.DisplayName ?? p.Name,
                    Value = p.GetValue(config) is object value ? (p.GetCustomAttribute<PersistentAttribute>().Encrypted ? "«encrypted»" : value.ToString()) : null
                })
                .Where(p => p.Value != null)
                .ToList();
            
            var description = new RichDescription();
            // Pairs are separated by ", " with none after the last one, for example "Name = web,
            // Port = 80".
            for (int i = 0; i < properties.Count; i++)
            {
                var property = properties[i];
                description.AppendContent(new Hilite(property.Name), " = ", new Hilite(property.Value));
                if (i != properties.Count - 1)
                    description.AppendContent(", ");
            }

            return description;
        }

        public virtual PersistedConfiguration DeepCopy()
        {
            // The copy is made by a round trip through persisted-object XML, so it carries exactly
            // what that serialization carries.
            return (PersistedConfiguration)Persistence.DeserializeFromPersistedObjectXml(Persistence.SerializeToPersistedObjectXml(this));
        }

        private Task PersistInternalAsync(ConfigurationPersistenceContext context)
        {
            string serializedConfig = null;
            var existence = this as IExistential;
            // An IExistential whose Exists is false is stored with a null value rather than XML.
            if (existence == null || existence.Exists)
            {
                serializedConfig = Persistence.SerializeToPersistedObjectXml(this);
            }

            string key = this.ConfigurationKey;
            // An empty key throws here, after serialization but before anything is stored.
            if (string.IsNullOrEmpty(key))
                throw new InvalidOperationException("The ConfigurationKey property of the PersistedConfiguration returned null. Make sure that the configuration either overrides this property, or specifies both ConfigurationKeyAttribute and PersistentAttribute attributes on the property.");

            // The type name comes from DisplayNameAttribute and is null if the attribute is
            // missing.
            return context.StoreConfigurationValueAsync(this.ConfigurationTypeName, key, serializedConfig);
        }

        private static IEnumerable<Difference> DefaultCompare(object template, object actual)
        {
            if (template == null) throw new ArgumentNullException(nameof(template));
            if (actual == null) throw new ArgumentNullException(nameof(actual));

            foreach (var prop in Persistence.GetPersistentProperties(template.GetType()))
            {
                // A null template value means the property is not set, so it never counts as
                // drift.
                object templateValue = prop.GetValue(template);

                // if this is not set, don't worry about it
                if (templateValue == null) continue;

                // if value is ignored, just carry on
                if (Attribute.IsDefined(prop, typeof(IgnoreConfigurationDriftAttribute))) continue;

                // Sensitive values are either flagged Encrypted or typed SecureString. The
                // Difference shows them as the «encrypted» placeholder instead of their value.
                bool sensitive = (prop.GetCustomAttribute<PersistentAttribute>()?.Encrypted ?? false) || (prop.PropertyType == typeof(SecureString));

                object actualValue = prop.GetValue(actual);
                if (actualValue == null)
                {
                    // The template has a value but the actual object does not, so the difference
                    // is reported with a null actual value.
                    yield return new Difference(prop.Name, sensitive ? "«encrypted»" : templateValue, null);
                }
                else
                {
                    if (prop.PropertyType == typeof(SecureString))
                    {
                        // SecureString does not compare by content, so both sides are unprotected
                        // and their plain text is compared.
                        if (((SecureString)templateValue).Unprotect() != ((SecureString)actualValue).Unprotect())
                        {
                            yield return new Difference(prop.Name, sensitive ? "«encrypted»" : templateValue, sensitive ? "«encrypted»" : actualValue);
                        }
                    }
                    else if (!object.Equals(templateValue, actualValue))
                    {
                        // Every other type uses object.Equals, so a boxed 80 equals a boxed 80.
                        // For other types, equality depends on that type's Equals override.
                        yield return new Difference(prop.Name, sensitive ? "«encrypted»" : templateValue, sensitive ? "«encrypted»" : actualValue);
                    }
                }
            }
        }
    }
}
