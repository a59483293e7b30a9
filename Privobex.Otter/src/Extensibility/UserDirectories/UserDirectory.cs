using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using Privobex.Diagnostics;
using Privobex.Otter.Data;
using Privobex.Otter.Data.Tables;
using Privobex.Serialization;

namespace Privobex.Otter.Extensibility.UserDirectories
{
    /// <summary>
    /// Abstract base class that provides information about the users and groups
    /// that are authorized to access Otter.
    /// </summary>
    [SlimSerializable]
    public abstract class UserDirectory : ILogger
    {
        /// <summary>
        /// Occurs when a log message is written from the directory.
        /// </summary>
        public event EventHandler<LogMessageEventArgs> MessageLogged;

        /// <summary>
        /// Returns the anonymous user.
        /// </summary>
        public static IUserDirectoryUser AnonymousUser => new BasicUserInfo("Anonymous", "Anonymous User");

        /// <summary>
        /// Returns a descriptive name of the user directory.
        /// </summary>
        /// <returns></returns>
        public abstract string GetDescription();
        /// <summary>
        /// Attempts to get a user by name and validate the password.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        /// <param name="password">User's password.</param>
        /// <returns>A <see cref="IUserDirectoryUser"/> implementation if the user is found and validated; otherwise the method returns null.</returns>
        public abstract IUserDirectoryUser TryGetAndValidateUser(string userName, string password);
        /// <summary>
        /// Attempts to return a user or group by name.
        /// </summary>
        /// <param name="principalName">Name of the user or group.</param>
        /// <returns>A <see cref="IUserDirectoryPrincipal"/> implementation if the user or group is found; otherwise the method returns null.</returns>
        public abstract IUserDirectoryPrincipal TryGetPrincipal(string principalName);

        /// <summary>
        /// Searches for users whose name contains the specified search term.
        /// </summary>
        /// <param name="searchTerm">The search term to use when performing the search.</param>
        /// <returns>Collection of users matching the search term.</returns>
        public abstract IEnumerable<IUserDirectoryPrincipal> FindPrincipals(string searchTerm);
        /// <summary>
        /// Gets the users that belong to the specified group.
        /// </summary>
        /// <param name="groupName">Name of the group.</param>
        /// <returns>Collection of users that belong to the specified group.</returns>
        public abstract IEnumerable<IUserDirectoryUser> GetGroupMembers(string groupName);

        /// <summary>
        /// Attempts to return a user by name.
        /// </summary>
        /// <param name="userName">The name of the user to retrieve.</param>
        /// <returns>A <see cref="IUserDirectoryUser"/> implementation if the user is found; otherwise the method returns null.</returns>
        public virtual IUserDirectoryUser TryGetUser(string userName)
        {
            if (string.IsNullOrEmpty(userName))
                throw new ArgumentNullException("userName");

            return this.TryGetPrincipal(userName) as IUserDirectoryUser;
        }
        /// <summary>
        /// Attempts to return a group by name.
        /// </summary>
        /// <param name="groupName">The name of the group to retrieve.</param>
        /// <returns>A <see cref="IUserDirectoryGroup"/> implementation if the group is found; otherwise the method returns null.</returns>
        public virtual IUserDirectoryGroup TryGetGroup(string groupName)
        {
            if (string.IsNullOrEmpty(groupName))
                throw new ArgumentNullException("groupName");

            return this.TryGetPrincipal(groupName) as IUserDirectoryGroup;
        }
        /// <summary>
        /// Searches for users whose name contains the specified search term.
        /// </summary>
        /// <param name="searchTerm">The search term to use when performing the search.</param>
        /// <returns>Collection of users matching the search term.</returns>
        public virtual IEnumerable<IUserDirectoryUser> FindUsers(string searchTerm)
        {
            return this.FindPrincipals(searchTerm).OfType<IUserDirectoryUser>();
        }
        /// <summary>
        /// Searches for groups whose name contains the specified search term.
        /// </summary>
        /// <param name="searchTerm">The search term to use when performing the search.</param>
        /// <returns>Collection of groups matching the search term.</returns>
        public virtual IEnumerable<IUserDirectoryGroup> FindGroups(string searchTerm)
        {
            return this.FindPrincipals(searchTerm).OfType<IUserDirectoryGroup>();
        }
        /// <summary>
        /// Parses the name of a user or group and returns the representative object.
        /// </summary>
        /// <param name="logonUser">Descriptive user name, like SpecificDomain\specific_user.</param>
        /// <returns>A <see cref="IUserDirectoryUser"/> implementation if the user is found; otherwise the method returns null.</returns>
        public virtual IUserDirectoryUser TryParseLogonUser(string logonUser)
        {
            if (string.IsNullOrEmpty(logonUser))
                throw new ArgumentNullException("logonUser");

            return null;
        }

        /// <summary>
        /// Gets the user directory instance from the configured user directories.
        /// </summary>
        /// <param name="userDirectoryId">The user directory identifier.</param>
        /// <returns>A <see cref="UserDirectory"/> implementation for the configured user directory.</returns>
        public static UserDirectory GetUserDirectory(int userDirectoryId)
        {
            var directoryInfo = DB.UserDirectories_GetDirectories().FirstOrDefault(d => d.UserDirectory_Id == userDirectoryId);
            if (directoryInfo == null)
                return null;

            return Create(directoryInfo);
        }
        /// <summary>
        /// Creates a new <see cref="UserDirectory"/> instance based on the specified user directory information.
        /// </summary>
        /// <param name="directoryInfo">The directory information.</param>
        /// <returns>A new <see cref="UserDirectory"/> implementation.</returns>
        public static UserDirectory Create(Data.Tables.UserDirectories directoryInfo)
        {
            if (directoryInfo == null)
                throw new ArgumentNullException("directoryInfo");

            return (UserDirectory)Persistence.DeserializeFromPersistedObjectXml(directoryInfo.UserDirectory_Configuration);
        }
        /// <summary>
        /// Performs a log operation based on the specified message.
        /// </summary>
        /// <param name="logLevel">Log level of the operation.</param>
        /// <param name="message">Message to log.</param>
        public void Log(MessageLevel logLevel, string message)
        {
            if (string.IsNullOrEmpty(message))
                return;

            this.MessageLogged?.Invoke(this, new LogMessageEventArgs(logLevel, message));
        }
    }
}
