/*
 * Parses and formats credential references written either as "TypeName::Name" or as a bare name.
 * The two parts are held as read-only properties, and FullName rebuilds the combined form when
 * asked.
 */
using System;
using Privobex.Otter.Extensibility.Credentials;

namespace Privobex.Otter.Extensibility.Credentials
{
    public sealed class CredentialName
    {
        public CredentialName(string typeName, string name)
        {
            // The name part is required, but the type part is optional.
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException(nameof(name));

            this.TypeName = AH.NullIf(typeName, string.Empty);
            this.Name = name;
        }

        public static CredentialName TryParse(string s)
        {
            if (string.IsNullOrWhiteSpace(s))
                return null;

            // The string is split only at the first "::", so "A::B::C" gives type "A" and name
            // "B::C". Empty pieces are dropped before the part count is checked.
            var parts = s.Trim().Split(new[] { "::" }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 1)
                return new CredentialName(null, parts[0]);
            else
                return new CredentialName(parts[0], parts[1]);
        }

        public string TypeName { get; }
        public string Name { get; }
        public string FullName
        {
            get
            {
                // This mirrors TryParse: ("A", "B") gives "A::B", and a null type gives just "B".
                if (this.TypeName != null)
                    return this.TypeName + "::" + this.Name;
                else
                    return this.Name;
            }
        }
    }
}
