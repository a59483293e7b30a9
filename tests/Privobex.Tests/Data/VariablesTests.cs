/*
 * Builds a parent environment with a child, a server in the child, one role that holds the server
 * and one that does not, and then six variables at different scopes. It checks which variables
 * GetVariablesAccessibleFromScope returns for that server under the two indicators. With both
 * indicators unset, it returns only the server's own variables and the global ones. Expansion adds
 * role variables and variables from the parent environment. The system flag adds the
 * underscore-prefixed name. The test then updates a variable, reads it back, and checks that a
 * variable bound to two scopes is rejected. The finally block removes the owners, and the last
 * assert shows their variables went with them.
 */
using System;
using System.Linq;
using System.Text;
using Privobex.Data;
using Privobex.Otter.Data;
using Xunit;

namespace Privobex.Tests.Data
{
    public class VariablesTests
    {
        [Fact]
        public void AServerSeesItsOwnItsRolesItsEnvironmentsAndTheGlobalVariables()
        {
            var parentId = DB.Environments_CreateOrUpdateEnvironment("db8 Prod", null, null);
            var environmentId = DB.Environments_CreateOrUpdateEnvironment("db8 Prod EU", null, parentId);
            var serverId = DB.Servers_CreateOrUpdateServer("db8-vars", "N", EnvironmentIds_Csv: environmentId.ToString());
            var roleId = DB.ServerRoles_CreateOrUpdateServerRole("db8 web", ServerIds_Csv: serverId.ToString());
            var otherRoleId = DB.ServerRoles_CreateOrUpdateServerRole("db8 db");
            // Each variable's value is the UTF-8 bytes of its own name.
            byte[] value(string text) => Encoding.UTF8.GetBytes(text);
            // Every variable is created with type "S", and each scope argument is left null unless
            // it is given.
            int? create(string name, int? server = null, int? environment = null, int? role = null) => DB.Variables_CreateOrUpdateVariable(name, "S", value(name), server, environment, role, Sensitive_Indicator: null);
            // The order of this array matters: index 0 is global, 1 the server, 2 the role, 3 the
            // parent environment, 4 the other role and 5 the system variable, and the asserts and
            // cleanup use these indexes.
            var ids = new[]
            {
                create("db8Global"), create("db8Server", server: serverId), create("db8Role", role: roleId),
                create("db8Env", environment: parentId), create("db8Other", role: otherRoleId), create("_db8System")
            };
            try
            {
                // Ordinal sorting puts '_' (95) before 'd' (100), so "_db8System" comes first when
                // it is present.
                string[] seen(YNIndicator? expand, YNIndicator? system) => DB.Variables_GetVariablesAccessibleFromScope(Server_Id: serverId, ExpandRolesAndEnvironments_Indicator: expand, IncludeSystemVariables_Indicator: system)
                    .Select(v => v.Variable_Name).Where(n => n.Contains("db8")).OrderBy(n => n, StringComparer.Ordinal).ToArray();
                Assert.Equal(new[] { "db8Global", "db8Server" }, seen(null, null));
                // "db8Env" belongs to the parent "db8 Prod", yet it shows up for a server in "db8
                // Prod EU", so expansion follows the environment hierarchy; "db8Other" stays out
                // because its role does not hold the server.
                Assert.Equal(new[] { "db8Env", "db8Global", "db8Role", "db8Server" }, seen((YNIndicator)true, null));
                Assert.Equal(new[] { "_db8System", "db8Env", "db8Global", "db8Role", "db8Server" }, seen((YNIndicator)true, (YNIndicator)true));

                // Saving the same name on the same server updates the existing row and returns the
                // same id, ids[1]. The type, the value and the sensitive flag are replaced.
                Assert.Equal(ids[1], DB.Variables_CreateOrUpdateVariable("db8Server", "V", value("@(1, 2)"), Server_Id: serverId, Sensitive_Indicator: (YNIndicator)true));
                // This returns only the variables bound directly to the server, so exactly one is
                // expected here.
                var variable = DB.Variables_GetVariablesForScope(Server_Id: serverId).Single();
                // EvaluateVariables_Indicator was never passed, and it reads false.
                Assert.Equal(new object[] { ids[1], "V", "@(1, 2)", (YNIndicator)true, (YNIndicator)false }, new object[] { variable.Variable_Id, variable.ValueType_Code, Encoding.UTF8.GetString(variable.Variable_Value), variable.Sensitive_Indicator, variable.EvaluateVariables_Indicator });
                Assert.Equal(roleId, DB.Variables_GetVariable(ids[2]).ServerRole_Id);
                // A variable bound to both a server and an environment is refused with an
                // exception.
                Assert.ThrowsAny<Exception>(() => DB.Variables_CreateOrUpdateVariable("db8Two", "S", value("t"), Server_Id: serverId, Environment_Id: environmentId, Sensitive_Indicator: null));
            }
            finally
            {
                // the global ones; those of a server, role or environment go with their owner
                DB.Variables_DeleteVariable(ids[0]);
                DB.Variables_DeleteVariable(ids[5]);
                // Deleting the roles, the server and the environments also removes the variables
                // at ids[1] to ids[4].
                DB.ServerRoles_DeleteServerRole(roleId);
                DB.ServerRoles_DeleteServerRole(otherRoleId);
                DB.Servers_DeleteServer(serverId);
                DB.Environments_DeleteEnvironment(environmentId);
                DB.Environments_DeleteEnvironment(parentId);
            }
            // Runs after cleanup and shows that no "db8" variable is left, including the scoped
            // ones that were never deleted directly.
            Assert.DoesNotContain(DB.Variables_GetVariables(), v => v.Variable_Name.Contains("db8"));
        }
    }
}
