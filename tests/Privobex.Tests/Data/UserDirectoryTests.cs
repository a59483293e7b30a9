/*
 * Defines a user directory backed by the database's own Users and Groups tables and stores it as
 * persisted XML. The test reads it back through UserDirectory.GetUserDirectory and checks its
 * description, a user's group membership, group lookup and group members. After cleanup the
 * directory id no longer resolves.
 */
using System.Collections.Generic;
using System.Linq;
using Privobex.Otter.Data;
using Privobex.Otter.Extensibility.UserDirectories;
using Privobex.Serialization;
using Xunit;

namespace Privobex.Tests.Data
{
    public class UserDirectoryTests
    {
        // A directory as an extension author writes one: its users and groups are those of the database.
        public sealed class DatabaseDirectory : UserDirectory
        {
            [Persistent]
            public string Title { get; set; }

            public override string GetDescription() => this.Title;
            /// <summary>
            /// Always returns null, so no user can log in through this directory.
            /// </summary>
            public override IUserDirectoryUser TryGetAndValidateUser(string userName, string password) => null;
            /// <summary>
            /// Looks for a user of that name first. Only when none exists does it answer with a
            /// group, and it returns null when neither is found.
            /// </summary>
            public override IUserDirectoryPrincipal TryGetPrincipal(string principalName)
            {
                var user = DB.Users_GetUser(principalName);
                var row = user.Users.FirstOrDefault();
                if (row != null)
                    return new BasicUserInfo(row.User_Name, row.Display_Name, row.Email_Address, user.UserGroups.Select(g => g.Group_Name));
                return DB.Users_SearchGroups(principalName, false).Any() ? new BasicGroupInfo(principalName) : null;
            }
            public override IEnumerable<IUserDirectoryPrincipal> FindPrincipals(string searchTerm) =>
                DB.Users_SearchUsers(searchTerm, null, null, true).Select(u => new BasicUserInfo(u.User_Name, u.Display_Name));
            public override IEnumerable<IUserDirectoryUser> GetGroupMembers(string groupName) =>
                DB.Users_GetUsersInGroup(groupName).Select(u => new BasicUserInfo(u.User_Name, u.Display_Name));
        }

        [Fact]
        public void AStoredDirectoryIsReadWithItsUsersAndGroups()
        {
            var id = DB.UserDirectories_CreateOrUpdateDirectory("db9 directory", Persistence.SerializeToPersistedObjectXml(new DatabaseDirectory { Title = "db9 users" }));
            // The user's groups are given as XML. This puts carol_db9 in db9 Readers, which the
            // lookups below rely on.
            DB.Users_CreateOrUpdateUser("carol_db9", "Carol", null, "<Groups><Group>db9 Readers</Group></Groups>", null);

            // The directory is rebuilt from its stored XML, so Title comes back from the persisted
            // property.
            var directory = UserDirectory.GetUserDirectory(id.Value);
            Assert.Equal("db9 users", directory.GetDescription());
            // The group is stored as db9 Readers, so the membership check must ignore case.
            Assert.True(directory.TryGetUser("carol_db9").IsMemberOfGroup("DB9 READERS"));
            Assert.Equal("db9 Readers", directory.TryGetGroup("db9 Readers").Name);
            Assert.Equal(new[] { "Carol" }, directory.GetGroupMembers("db9 Readers").Select(u => u.DisplayName));

            DB.Users_DeleteUser("carol_db9");
            DB.Users_DeleteGroup("db9 Readers");
            DB.UserDirectories_DeleteDirectory(id);
            // Once the directory row is deleted, looking up its id gives null.
            Assert.Null(UserDirectory.GetUserDirectory(id.Value));
        }
    }
}
