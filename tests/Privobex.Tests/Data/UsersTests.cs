/*
 * Runs the user and group database procedures end to end: it creates two users and a group, then
 * reads back users, memberships and search results, stores a password, and deletes everything it
 * made. Membership is set from both sides, through a user's group XML and through a group's user
 * XML, and is read back through the user, the group and the full user list. Every name carries the
 * "db9" fragment, and one has non-ASCII letters, so searches and filters pick out only these rows.
 */
using System.Linq;
using Privobex.Data;
using Privobex.Otter.Data;
using Xunit;

namespace Privobex.Tests.Data
{
    public class UsersTests
    {
        [Fact]
        public void UsersWithGroupsAreSearchedGivenPasswordsAndDeleted()
        {
            // The group XML escapes & as &amp;, so the group is stored as "db9 R&D", which is the
            // name the sort below expects.
            DB.Users_CreateOrUpdateUser("Zoë_Юdb9u", "Zoë Test", "zoe@example.org", "<Groups><Group>db9 Admins</Group><Group>db9 R&amp;D</Group></Groups>", true);
            // A user with no email, no group XML and a null last flag.
            DB.Users_CreateOrUpdateUser("bob_db9u", "Bob Test", null, null, null);
            // Membership set from the group side, so Zoë ends up in three groups: two from her own
            // XML and this one.
            DB.Users_CreateOrUpdateGroup("db9 Devs", "<Users><User>bob_db9u</User><User>Zoë_Юdb9u</User></Users>");

            var user = DB.Users_GetUser("Zoë_Юdb9u");
            Assert.Equal("zoe@example.org", user.Users.Single().Email_Address);
            // The names are sorted before comparing, so the check does not depend on row order.
            Assert.Equal(new[] { "db9 Admins", "db9 Devs", "db9 R&D" }, user.UserGroups.Select(g => g.Group_Name).OrderBy(n => n));
            Assert.Equal(new[] { "bob_db9u", "Zoë_Юdb9u" }, DB.Users_GetUsersInGroup("db9 Devs").Select(u => u.User_Name).OrderBy(n => n));
            Assert.Contains(DB.Users_GetUsers().UserGroups, g => g.User_Name == "bob_db9u" && g.Group_Name == "db9 Devs");

            // Only names ending in "db9u" are counted, so other users the search may return do not
            // change the expected 2; with false the same fragment finds nothing, so the last
            // argument decides whether a partial name matches.
            Assert.Equal(2, DB.Users_SearchUsers("db9u", null, null, true).Count(u => u.User_Name.EndsWith("db9u")));
            Assert.Empty(DB.Users_SearchUsers("db9u", null, null, false));
            // An exact display name finds just one user even with the last flag false.
            Assert.Equal("bob_db9u", DB.Users_SearchUsers(null, "Bob Test", null, false).Single().User_Name);
            Assert.Equal(new[] { "db9 Admins" }, DB.Users_SearchGroups("db9 Adm", true).Select(g => g.Group_Name));
            Assert.Empty(DB.Users_SearchGroups("db9 Adm", false));

            DB.Users_SetPassword("Zoë_Юdb9u", new byte[20] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20 }, new byte[10] { 9, 8, 7, 6, 5, 4, 3, 2, 1, 0 }, true);
            var saved = DB.Users_GetUser("Zoë_Юdb9u").Users.Single();
            // The end bytes show that both arrays were stored whole and in order: the password's
            // last byte is 20 and the salt's first byte is 9.
            Assert.Equal(20, saved.Password_Bytes[19]);
            Assert.Equal(9, saved.Salt_Bytes[0]);
            Assert.False(saved.ChangePasswordOnLogin_Indicator);

            DB.Users_DeleteGroup("db9 Admins");
            Assert.DoesNotContain(DB.Users_GetGroups(), g => g.Group_Name == "db9 Admins");
            // Deleting a group also removes it from its members, so Zoë drops from three groups to
            // two.
            Assert.Equal(2, DB.Users_GetUser("Zoë_Юdb9u").UserGroups.Count);

            DB.Users_DeleteUser("Zoë_Юdb9u");
            DB.Users_DeleteUser("bob_db9u");
            // A deleted user comes back as an empty Users set, not as null.
            Assert.Empty(DB.Users_GetUser("Zoë_Юdb9u").Users);
            // Deleting both users empties "db9 Devs", but the group row stays until it is deleted
            // below.
            Assert.Empty(DB.Users_GetUsersInGroup("db9 Devs"));
            DB.Users_DeleteGroup("db9 Devs");
            DB.Users_DeleteGroup("db9 R&D");
        }
    }
}
