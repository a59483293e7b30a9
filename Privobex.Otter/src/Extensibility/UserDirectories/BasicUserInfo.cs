using System;
using System.Collections.Generic;
using System.Linq;

namespace Privobex.Otter.Extensibility.UserDirectories
{
    /// <summary>
    /// Implements all or some of the members of the <see cref="IUserDirectoryUser"/> interface using basic storage.
    /// </summary>
    public class BasicUserInfo : IUserDirectoryUser, IEquatable<BasicUserInfo>
    {
        private HashSet<string> groupNames;

        /// <summary>
        /// Initializes a new instance of the <see cref="BasicUserInfo"/> class.
        /// </summary>
        /// <param name="name">The username.</param>
        /// <param name="displayName">The display name of the user.</param>
        /// <param name="emailAddress">The email address of the user.</param>
        /// <param name="groupNames">The groups to which this user belongs.</param>
        public BasicUserInfo(string name, string displayName, string emailAddress, IEnumerable<string> groupNames)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");

            this.Name = name;
            this.DisplayName = !string.IsNullOrEmpty(displayName) ? displayName : name;
            this.EmailAddress = AH.NullIf(emailAddress, string.Empty);
            if (groupNames != null)
                this.groupNames = new HashSet<string>(groupNames, StringComparer.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="BasicUserInfo"/> class.
        /// </summary>
        /// <param name="name">The username.</param>
        /// <param name="displayName">The display name of the user.</param>
        /// <param name="emailAddress">The email address of the user.</param>
        public BasicUserInfo(string name, string displayName, string emailAddress)
            : this(name, displayName, emailAddress, null)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="BasicUserInfo"/> class.
        /// </summary>
        /// <param name="name">The username.</param>
        /// <param name="displayName">The display name of the user.</param>
        public BasicUserInfo(string name, string displayName)
            : this(name, displayName, null)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="BasicUserInfo"/> class.
        /// </summary>
        /// <param name="name">The username.</param>
        public BasicUserInfo(string name)
            : this(name, null)
        {
        }

        /// <summary>
        /// Gets the username.
        /// </summary>
        public string Name { get; }
        /// <summary>
        /// Gets the display name of the user.
        /// </summary>
        public string DisplayName { get; }
        /// <summary>
        /// Gets the email address of the user.
        /// </summary>
        public string EmailAddress { get; }

        /// <summary>
        /// Returns a value indicating whether this user is a member of the specified group.
        /// </summary>
        /// <param name="groupName">Name of the group.</param>
        /// <returns>True if the user is a member of the group; otherwise false.</returns>
        public virtual bool IsMemberOfGroup(string groupName)
        {
            if (this.groupNames == null)
                return false;

            return this.groupNames.Contains(groupName);
        }

        /// <summary>
        /// Returns true when the specified information represents the same user.
        /// </summary>
        /// <param name="other">The other user.</param>
        /// <returns>True when the specified objects represent the same user.</returns>
        public bool Equals(BasicUserInfo other)
        {
            if (object.ReferenceEquals(this, other))
                return true;

            if (other == null)
                return false;

            return string.Equals(this.Name, other.Name, StringComparison.OrdinalIgnoreCase);
        }
        bool IEquatable<IUserDirectoryPrincipal>.Equals(IUserDirectoryPrincipal other)
        {
            return this.Equals(other as BasicUserInfo);
        }
        bool IEquatable<IUserDirectoryUser>.Equals(IUserDirectoryUser other)
        {
            return this.Equals(other as BasicUserInfo);
        }
        /// <summary>
        /// Returns true when the specified information represents the same user.
        /// </summary>
        /// <param name="obj">The other user.</param>
        /// <returns>True when the specified objects represent the same user.</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as BasicUserInfo);
        }
        /// <summary>
        /// Returns a hash code for this user.
        /// </summary>
        /// <returns>An integer hash code for this user.</returns>
        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(this.Name);
        }
        /// <summary>
        /// Returns a user-consumable string representation of this user.
        /// </summary>
        /// <returns>The username.</returns>
        public override string ToString()
        {
            return this.Name;
        }
    }
}
