/*
 * Tests the infrastructure tables through the DB helpers: hosts, servers, server roles,
 * environments, configurations, packages and variables, plus building an agent from a server's
 * stored configuration. Role and environment links are passed as comma-separated id strings. The
 * tests check both the detailed reads and the whole-infrastructure export. They also check that
 * deletes and creates fail while a row is still referenced or a name is already taken. Cleanup
 * runs in finally blocks, deleting dependents before the rows they point to, because the reverse
 * order fails.
 */
using System;
using System.Linq;
using Privobex.Otter.Data;
using Privobex.Otter.Extensibility.Agents;
using Privobex.Serialization;
using Privobex.Documentation;
using Xunit;

namespace Privobex.Tests.Data
{
    public class InfrastructureTests
    {
        [Fact]
        public void AServerWithRolesAndEnvironmentsKeepsItsConfigurationsStatusAndPackages()
        {
            var hostId = DB.Hosts_CreateOrUpdateHost("db7-srv-host", "<Host/>");
            var roleId = DB.ServerRoles_CreateOrUpdateServerRole("db7 srv role");
            var envId = DB.Environments_CreateOrUpdateEnvironment("db7 srv env", null, null);
            // A single role id and a single environment id each become a one-element CSV. The
            // server is tied to the host created just above.
            var serverId = DB.Servers_CreateOrUpdateServer("db7-srv", "C", hostId, $"{roleId}", $"{envId}", "<Agent/>");
            try
            {
                // A configuration is keyed by server, type and name. Later calls use the same key
                // to reach it.
                DB.Servers_CreateOrUpdateConfiguration(serverId, "File", "/etc/motd", 1, roleId, "D", "<File/>");
                var server = DB.Servers_GetServer(serverId);
                var row = server.Servers_Extended.Single();
                // The server row carries the status of its only configuration, here D.
                Assert.Equal(new object[] { "db7-srv", "db7-srv-host", "D", true }, new object[] { row.Server_Name, row.Host_Name, row.ServerConfiguration_Status_Code, (bool)row.Active_Indicator });
                Assert.Equal("db7 srv role", server.ServerConfigurations_Extended.Single().ServerRole_Name);
                Assert.Equal(envId, server.Environments_Extended.Single().Environment_Id);
                Assert.Equal(roleId, server.ServerRoles_Extended.Single().ServerRole_Id);

                DB.Servers_SetConfigurationStatus(serverId, "File", "/etc/motd", "C");
                Assert.Equal("C", DB.ServerConfigurations_GetConfiguration(serverId, "File", "/etc/motd").ServerConfiguration_Status_Code);
                // Changing the configuration status also shows on the server row read by name.
                Assert.Equal("C", DB.Servers_GetServerByName("db7-srv").Servers_Extended.Single().ServerConfiguration_Status_Code);
                // After this call the configuration reads U rather than C.
                DB.Servers_SetUnknownConfiguration(serverId, 2);
                Assert.Equal("U", DB.ServerConfigurations_GetConfiguration(serverId, "File", "/etc/motd").ServerConfiguration_Status_Code);
                DB.Servers_UpdateServerStatus(serverId, "READY");
                Assert.Equal("READY", DB.Servers_GetServers().Single(s => s.Server_Id == serverId).ServerStatus_Code);

                DB.ServerPackages_CreateOrUpdatePackage(serverId, "apt", "curl", "7.1", null, null, null);
                // Same server, type and name as the previous call, so the row is replaced rather
                // than added. Single then finds version 7.2, with the role id resolved to its
                // name.
                DB.ServerPackages_CreateOrUpdatePackage(serverId, "apt", "curl", "7.2", null, "http://127.0.0.1/curl", roleId);
                var package = DB.ServerPackages_GetPackages(serverId).Single();
                Assert.Equal(new[] { "7.2", "db7 srv role" }, new[] { package.Package_Version, package.CollectedFor_ServerRole_Name });
                // Nothing is removed, because the stored row now has version 7.2, not 7.1.
                DB.ServerPackages_DeletePackages(serverId, Package_Version: "7.1");
                Assert.Single(DB.ServerPackages_GetPackages(serverId));
                DB.ServerPackages_DeletePackages(serverId, "apt");
                Assert.Empty(DB.ServerPackages_GetPackages(serverId));

                // A second server with a taken name must fail.
                Assert.ThrowsAny<Exception>(() => DB.Servers_CreateOrUpdateServer("db7-srv", "C"));
                // The host is still referenced by the server, so deleting it must fail. This is
                // why cleanup deletes the server before the host.
                Assert.ThrowsAny<Exception>(() => DB.Hosts_DeleteHost(hostId));
            }
            finally
            {
                DB.Servers_DeleteServer(serverId);
                DB.ServerRoles_DeleteServerRole(roleId);
                DB.Environments_DeleteEnvironment(envId);
                DB.Hosts_DeleteHost(hostId);
            }
        }

        [Fact]
        public void RolesDependOnRolesEnvironmentsNestAndTheInfrastructureExportsAll()
        {
            var webId = DB.ServerRoles_CreateOrUpdateServerRole("db7 web");
            var parentId = DB.Environments_CreateOrUpdateEnvironment("db7 parent", null, null);
            var childId = DB.Environments_CreateOrUpdateEnvironment("db7 child", null, parentId);
            // This server has no host. It is linked to the web role and the child environment
            // only.
            var serverId = DB.Servers_CreateOrUpdateServer("db7-infra", "N", null, $"{webId}", $"{childId}");
            // The app role depends on the web role through the CSV argument in this position.
            // Collect1 comes back as CollectOperations_Csv in the export.
            var appId = DB.ServerRoles_CreateOrUpdateServerRole("db7 app", "App", null, null, $"{webId}", "Collect1");
            // The variable is scoped to the server, so deleting the server must remove it as well
            // (checked after cleanup).
            var variableId = DB.Variables_CreateOrUpdateVariable("db7var", "S", new byte[] { 65 }, Server_Id: serverId, Sensitive_Indicator: false);
            try
            {
                var dependency = DB.ServerRoles_GetServerRoleDependencies(appId).Single();
                Assert.Equal(new object[] { "db7 app", webId, "db7 web" }, new object[] { dependency.ServerRole_Name, dependency.DependsOn_ServerRole_Id, dependency.DependsOn_ServerRole_Name });
                var child = DB.Environments_GetEnvironment(childId);
                // The child reports its parent's name, and one server and one role through the
                // server placed in it.
                Assert.Equal(new object[] { "db7 parent", 1, 1 }, new object[] { child.Parent_Environment_Name, child.Servers_Count, child.Roles_Count });
                Assert.Equal("db7 web", DB.ServerRoles_GetServerRolesEnvironments(childId, null).Single().ServerRole_Name);
                // Only the child is returned for the server, not its parent.
                Assert.Equal(new[] { childId.Value }, DB.Environments_GetEnvironmentsForContext(serverId).Select(e => e.Environment_Id));
                // Searching by role and environment returns three result sets: the servers, the
                // role links and the environment links. Each holds exactly the one row set up
                // here.
                var search = DB.Servers_SearchServers(webId, childId);
                Assert.Equal(new[] { serverId.Value }, search.Servers_Extended.Select(s => s.Server_Id));
                Assert.Equal(new[] { webId.Value }, search.ServerRoleServers.Select(s => s.ServerRole_Id));
                Assert.Equal(new[] { childId.Value }, search.EnvironmentServers.Select(s => s.Environment_Id));
                Assert.Equal("db7-infra", DB.Servers_GetServersByRoleName("db7 web").Single().Server_Name);

                var infrastructure = DB.Infrastructure_GetInfrastructure();
                Assert.Contains(infrastructure.Servers_Extended, s => s.Server_Id == serverId);
                // The count is limited to this test's own environment ids, so other rows in the
                // database cannot change it.
                Assert.Equal(2, infrastructure.Environments_Extended.Count(e => e.Environment_Name.StartsWith("db7 ") && (e.Environment_Id == parentId || e.Environment_Id == childId)));
                Assert.Contains(infrastructure.ServerRoles_Extended, r => r.ServerRole_Id == appId && r.CollectOperations_Csv == "Collect1");
                Assert.Contains(infrastructure.EnvironmentServers, m => m.Server_Id == serverId && m.Environment_Id == childId);
                Assert.Contains(infrastructure.ServerRoleServers, m => m.Server_Id == serverId && m.ServerRole_Id == webId);
                Assert.Contains(infrastructure.Variables, v => v.Variable_Id == variableId && v.Server_Id == serverId);

                // Updating the app role without a dependency CSV clears its dependency on the web
                // role.
                DB.ServerRoles_CreateOrUpdateServerRole("db7 app", ServerRole_Id: appId);
                Assert.Empty(DB.ServerRoles_GetServerRoleDependencies(appId));
                // The parent still has a child environment, so deleting it fails. Cleanup
                // therefore deletes the child first.
                Assert.ThrowsAny<Exception>(() => DB.Environments_DeleteEnvironment(parentId));
            }
            finally
            {
                DB.Servers_DeleteServer(serverId);
                DB.ServerRoles_DeleteServerRole(appId);
                DB.ServerRoles_DeleteServerRole(webId);
                DB.Environments_DeleteEnvironment(childId);
                DB.Environments_DeleteEnvironment(parentId);
            }
            // The server is gone, and its variable must no longer appear in the export.
            Assert.DoesNotContain(DB.Infrastructure_GetInfrastructure().Variables, v => v.Variable_Id == variableId);
        }

        [Fact]
        public void HostsAreCreatedReadRenamedAndDeleted()
        {
            var hostId = DB.Hosts_CreateOrUpdateHost("db7-host", "<Host A=\"1\"/>");
            var variableId = DB.Variables_CreateOrUpdateVariable("db7hostvar", "S", new byte[] { 65 }, Host_Id: hostId, Sensitive_Indicator: false);
            try
            {
                Assert.Equal("<Host A=\"1\"/>", DB.Hosts_GetHost(hostId).Host_Configuration);
                // Passing the existing host id renames that host instead of creating a new one.
                DB.Hosts_CreateOrUpdateHost("db7-host2", "<Host/>", hostId);
                Assert.Equal("db7-host2", DB.Hosts_GetHosts().Single(h => h.Host_Id == hostId).Host_Name);
                // Creating a new host with a name already in use must fail.
                Assert.ThrowsAny<Exception>(() => DB.Hosts_CreateOrUpdateHost("db7-host2", null));
            }
            finally
            {
                DB.Hosts_DeleteHost(hostId);
            }
            Assert.Null(DB.Hosts_GetHost(hostId));
            // Deleting the host also removes the variable scoped to it.
            Assert.Null(DB.Variables_GetVariable(variableId));
            // The host id no longer exists, so scoping a new variable to it fails.
            Assert.ThrowsAny<Exception>(() => DB.Variables_CreateOrUpdateVariable("db7hostvar", "S", new byte[] { 65 }, Host_Id: hostId, Sensitive_Indicator: false));
        }

        [Fact]
        public void AnAgentIsCreatedFromItsServersPersistedConfiguration()
        {
            var agent = new NamedAgent { Name = "db7" };
            // The server's agent configuration is the persisted XML of a NamedAgent, which
            // OtterAgent.Create reads back.
            var serverId = DB.Servers_CreateOrUpdateServer("db7-agent", "N", Agent_Configuration: Persistence.SerializeToPersistedObjectXml(agent));
            try
            {
                Assert.Equal("db7", Assert.IsType<NamedAgent>(OtterAgent.Create(serverId.Value)).Name);
                // The server was stored as db7-agent, so finding it under DB7-AGENT means the name
                // lookup must ignore case.
                Assert.Equal("db7", Assert.IsType<NamedAgent>(OtterAgent.Create("DB7-AGENT")).Name);
            }
            finally
            {
                DB.Servers_DeleteServer(serverId);
            }
            // With the server deleted, creating an agent by its id throws
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => OtterAgent.Create(serverId.Value));
        }

        /// <summary>
        /// A minimal agent used only to test the round trip: its persisted Name is the description,
        /// and it supplies no agent services.
        /// </summary>
        [SlimSerializable]
        public sealed class NamedAgent : OtterAgent
        {
            [Persistent]
            public string Name { get; set; }
            public override RichDescription GetDescription() => new RichDescription(this.Name);
            protected override TService GetAgentServiceInternal<TService>() => null;
        }
    }
}
