using System;

namespace Privobex.Otter.Extensibility.UserDirectories
{
    /// <summary>
    /// Implements all or some of the members of the <see cref="IUserDirectoryGroup"/> interface using basic storage.
    /// </summary>
    public class BasicGroupInfo : IUserDirectoryGroup, IEquatable<BasicGroupInfo>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BasicGroupInfo"/> class.
        /// </summary>
        /// <param name="name">The name of the group.</param>
        public BasicGroupInfo(string name) : this(name, null)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="BasicGroupInfo"/> class.
        /// </summary>
        /// <param name="name">The name of the group.</param>
        /// <param name="displayName">The display name of the group.</param>
        public BasicGroupInfo(string name, string displayName)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");

            this.Name = name;
            this.DisplayName = !string.IsNullOrEmpty(displayName) ? displayName : name;
        }

        /// <summary>
        /// Gets the name of the group.
        /// </summary>
        public string Name { get; }
        /// <summary>
        /// Gets the display name of the group.
        /// </summary>
        public string DisplayName { get; }

        /// <summary>
        /// Returns false.
        /// </summary>
        /// <param name="groupName">Name of the group.</param>
        /// <returns>False.</returns>
        public virtual bool IsMemberOfGroup(string groupName)
        {
            return false;
        }

        /// <summary>
        /// Returns true when the specified information represents the same group.
        /// </summary>
        /// <param name="other">The other group.</param>
        /// <returns>True when the specified objects represent the same group.</returns>
        public bool Equals(BasicGroupInfo other)
        {
            if (object.ReferenceEquals(this, other))
                return true;

            if (other == null)
                return false;

            return string.Equals(this.Name, other.Name, StringComparison.OrdinalIgnoreCase);
        }
        bool IEquatable<IUserDirectoryPrincipal>.Equals(IUserDirectoryPrincipal other)
        {
            return this.Equals(other as BasicGroupInfo);
        }
        bool IEquatable<IUserDirectoryGroup>.Equals(IUserDirectoryGroup other)
        {
            return this.Equals(other as BasicGroupInfo);
        }
        /// <summary>
        /// Returns true when the specified information represents the same group.
        /// </summary>
        /// <param name="obj">The other group.</param>
        /// <returns>True when the specified objects represent the same group.</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as BasicGroupInfo);
        }
        /// <summary>
        /// Returns a hash code for this group.
        /// </summary>
        /// <returns>An integer hash code for this group.</returns>
        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(this.Name);
        }
        /// <summary>
        /// Returns a user-consumable string representation of this group.
        /// </summary>
        /// <returns>The name of the group.</returns>
        public override string ToString()
        {
            return this.Name;
        }
    }
}
