/*
 * Checks roles, their tasks and the privileges that grant roles to users and groups of a user
 * directory. Task lists are passed as CSV strings, and replacing them can change whether a role is
 * environment-scopable. User privilege lookups match the user's own privileges plus those of the
 * groups passed in. Deleting a role removes its privileges. The anonymous role is created once and
 * then reused. Adding a privilege fails when the role or the directory does not exist.
 */
using System;
using System.Linq;
using Privobex.Data;
using Privobex.Otter.Data;
using Xunit;

namespace Privobex.Tests.Data
{
    public class SecurityTests
    {
        [Fact]
        public void RolesWithTasksArePrivilegesOfUsersAndTheirGroups()
        {
            // Tasks are given as a CSV with spaces. They read back trimmed and ordered by name:
            // Jobs, then Servers.
            var roleId = DB.Security_CreateOrUpdateRole(null, "db9 Operators", "Runs jobs", "Servers, Jobs");
            var role = DB.Security_GetRole(roleId);
            Assert.True(role.Roles.Single().EnvironmentScopable_Indicator);
            Assert.Equal(new[] { "Jobs", "Servers" }, role.RoleTasks_Extended.Select(t => t.Task_Name));
            Assert.Contains(DB.Security_GetTasks(), t => t.Task_Name == "Users");

            DB.Security_CreateOrUpdateRole(roleId, "db9 Operators", null, "Servers,Users");
            // With Users in the task list, the role is no longer environment-scopable.
            Assert.False(DB.Security_GetRole(roleId).Roles.Single().EnvironmentScopable_Indicator);

            var directoryId = DB.UserDirectories_CreateOrUpdateDirectory("db9 security", "<Directory/>");
            var userPrivilege = DB.Security_AddPrivilege(null, directoryId, "alice", "U", roleId, null, "G");
            var groupPrivilege = DB.Security_AddPrivilege(null, directoryId, "db9 Ops", "G", roleId, null, "D");
            DB.Security_AddPrivilege(null, directoryId, "db9 Others", "G", roleId, null, "G");

            // Alice's own privilege and the one for db9 Ops match. db9 Devs has no privilege, and
            // db9 Others is not in the group list, so the result has 2 rows.
            var privileges = DB.Security_GetUserPrivileges(directoryId, "alice", "db9 Devs, db9 Ops");
            Assert.Equal(new[] { userPrivilege.Value, groupPrivilege.Value }, privileges.Select(p => p.Privilege_Id));
            Assert.All(privileges, p => Assert.Equal("db9 Operators", p.Role_Name));
            // Both group privileges are counted, the one for db9 Others included.
            Assert.Equal(2, DB.Security_GetPrivileges(directoryId, "G").Count);

            DB.Security_RemovePrivilege(groupPrivilege);
            Assert.Equal(new[] { userPrivilege.Value }, DB.Security_GetUserPrivileges(directoryId, "alice", "db9 Ops").Select(p => p.Privilege_Id));

            DB.Security_DeleteRole(roleId);
            // Deleting the role removes every privilege that granted it.
            Assert.Empty(DB.Security_GetPrivileges(directoryId));
            DB.UserDirectories_DeleteDirectory(directoryId);
        }

        [Fact]
        public void TheAnonymousRoleIsAddedOnceAndListedOnRequest()
        {
            var anonymousId = DB.Security_GetOrAddAnonymousRole("Servers");
            // The second call returns the same role even though the task differs, so the anonymous
            // role is added only once.
            Assert.Equal(anonymousId, DB.Security_GetOrAddAnonymousRole("Jobs"));
            Assert.DoesNotContain(DB.Security_GetRoles().Roles, r => r.Role_Id == anonymousId);
            // The anonymous role is hidden from the role list unless the flag asks for it.
            Assert.Contains(DB.Security_GetRoles(true).Roles, r => r.Role_Id == anonymousId);
        }

        [Fact]
        public void PrivilegesNeedAnExistingRoleAndDirectory()
        {
            var directoryId = DB.UserDirectories_CreateOrUpdateDirectory("db9 errors", "<Directory/>");
            // No role has id -1, so the privilege is refused.
            Assert.ThrowsAny<Exception>(() => DB.Security_AddPrivilege(null, directoryId, "alice", "U", -1, null, "G"));
            DB.UserDirectories_DeleteDirectory(directoryId);
            var roleId = DB.Security_CreateOrUpdateRole(null, "db9 Orphan", null, "Jobs");
            // The directory was deleted just above, so its id no longer exists and the privilege
            // is refused.
            Assert.ThrowsAny<Exception>(() => DB.Security_AddPrivilege(null, directoryId, "alice", "U", roleId, null, "G"));
            DB.Security_DeleteRole(roleId);
        }
    }
}
