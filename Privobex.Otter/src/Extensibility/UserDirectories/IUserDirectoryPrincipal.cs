/*
 * Users and groups from a user directory share a name, a display name and equality. Users add an
 * email address, and both can answer whether they belong to a named group.
 */
using System;

namespace Privobex.Otter.Extensibility.UserDirectories
{
    public interface IUserDirectoryPrincipal : IEquatable<IUserDirectoryPrincipal>
    {
        string Name { get; }
        string DisplayName { get; }
    }

    public interface IUserDirectoryUser : IUserDirectoryPrincipal, IEquatable<IUserDirectoryUser>
    {
        string EmailAddress { get; }
        bool IsMemberOfGroup(string groupName);
    }

    public interface IUserDirectoryGroup : IUserDirectoryPrincipal, IEquatable<IUserDirectoryGroup>
    {
        bool IsMemberOfGroup(string groupName);
    }
}
