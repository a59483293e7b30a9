/*
 * Exposes stored procedures of the Otter database as typed C# calls on the Context class, covering
 * server search and status, user directories, users and groups. Each method packs its arguments
 * into a GenericDbParameter array and hands the procedure name and that array to an execution
 * helper inherited from OtterDatabaseContext. Most procedures come in pairs: a blocking method and
 * an Async twin that send identical parameters. Methods whose procedures return several result
 * sets read them strictly in the procedure's order into an Outputs object, moving the reader
 * forward between sets. Nothing here keeps state between calls, since each method builds its own
 * parameter array.
 */
using System;
using System.Linq;
using Privobex.Data;

namespace Privobex.Otter.Data
{
    public static partial class DB
    {
        public sealed partial class Context : OtterDatabaseContext
        {
            /// <summary>
            /// Runs Servers_SearchServers and returns three row lists taken from its three result
            /// sets in order. A filter left null is passed on as null, and the database decides
            /// what a null filter means.
            /// </summary>
            public Outputs.Servers_SearchServers Servers_SearchServers(
                int? Has_ServerRole_Id = default(int?),
                int? In_Environment_Id = default(int?))
            {
                // Parameter names must match the procedure's declared names, including the @
                // prefix. Both filters are Int32 inputs whose nullable values are handed to
                // GenericDbParameter unchanged.
                var prms = new GenericDbParameter[]
                {
                    new GenericDbParameter("@Has_ServerRole_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Has_ServerRole_Id),
                    new GenericDbParameter("@In_Environment_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, In_Environment_Id),
                };

                // The Outputs object is created before execution and filled one property per
                // result set. If a read throws, the partly filled object is never returned.
                var outputs = new Outputs.Servers_SearchServers();

                // The using block disposes the results wrapper once every set has been read, and
                // also when a read throws partway through.
                using (var results = this.Execute("Servers_SearchServers", prms))
                {
                    // ToList reads every row of the first result set here, while the reader still
                    // sits on it. The rows must be consumed now because the next line moves the
                    // reader on.
                    outputs.Servers_Extended = StrongDataReader.Read<Tables.Servers_Extended>(results).ToList();

                    // NextResult moves to the second result set. The read order Servers_Extended,
                    // ServerRoleServers, EnvironmentServers must match the order in which the
                    // procedure returns its sets, or rows would be mapped onto the wrong table
                    // type.
                    results.Reader.NextResult();
                    outputs.ServerRoleServers = StrongDataReader.Read<Tables.ServerRoleServers>(results).ToList();

                    results.Reader.NextResult();
                    outputs.EnvironmentServers = StrongDataReader.Read<Tables.EnvironmentServers>(results).ToList();

                    // This final NextResult moves past the last set read, and its return value is
                    // ignored, so any further sets are left unread.
                    results.Reader.NextResult();
                }

                return outputs;
            }

            /// <summary>
            /// Async twin of Servers_SearchServers with the same parameters and result-set order.
            /// ConfigureAwait(false) on each await keeps continuations off the caller's
            /// synchronization context.
            /// </summary>
            public async System.Threading.Tasks.Task<Outputs.Servers_SearchServers> Servers_SearchServersAsync(
                int? Has_ServerRole_Id = default(int?),
                int? In_Environment_Id = default(int?))
            {
                var prms = new GenericDbParameter[]
                {
                    new GenericDbParameter("@Has_ServerRole_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Has_ServerRole_Id),
                    new GenericDbParameter("@In_Environment_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, In_Environment_Id),
                };

                var outputs = new Outputs.Servers_SearchServers();

                // ExecuteAsync is awaited before the using block begins, so the results wrapper is
                // disposed only after all the awaited reads inside it have finished.
                using (var results = await this.ExecuteAsync("Servers_SearchServers", prms).ConfigureAwait(false))
                {
                    // ReadAllAsync returns the whole set as a list, taking the place of Read plus
                    // ToList in the sync version, so the rows are collected before NextResultAsync
                    // moves on.
                    outputs.Servers_Extended = await StrongDataReader.ReadAllAsync<Tables.Servers_Extended>(results).ConfigureAwait(false);

                    await results.Reader.NextResultAsync().ConfigureAwait(false);
                    outputs.ServerRoleServers = await StrongDataReader.ReadAllAsync<Tables.ServerRoleServers>(results).ConfigureAwait(false);

                    await results.Reader.NextResultAsync().ConfigureAwait(false);
                    outputs.EnvironmentServers = await StrongDataReader.ReadAllAsync<Tables.EnvironmentServers>(results).ConfigureAwait(false);

                    // This is the same final advance as in the sync version, awaited so the
                    // wrapper is not disposed while the move is still running.
                    await results.Reader.NextResultAsync().ConfigureAwait(false);
                }

                return outputs;
            }

            /// <summary>
            /// Sends a server id, a configuration type name, a key name and a status code to
            /// Servers_SetConfigurationStatus, and reads nothing back.
            /// </summary>
            public void Servers_SetConfigurationStatus(
                int? Server_Id,
                string ServerConfigurationType_Name,
                string ServerConfigurationKey_Name,
                string ServerConfiguration_Status_Code)
            {
                // The type name goes as String with 50, the key name as String with 255, and the
                // status code as AnsiStringFixedLength with 1. A status longer than one character
                // exceeds its declared length.
                var prms = new GenericDbParameter[]
                {
                    new GenericDbParameter("@Server_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Server_Id),
                    new GenericDbParameter("@ServerConfigurationType_Name", System.Data.DbType.String, 50, System.Data.ParameterDirection.Input, ServerConfigurationType_Name),
                    new GenericDbParameter("@ServerConfigurationKey_Name", System.Data.DbType.String, 255, System.Data.ParameterDirection.Input, ServerConfigurationKey_Name),
                    new GenericDbParameter("@ServerConfiguration_Status_Code", System.Data.DbType.AnsiStringFixedLength, 1, System.Data.ParameterDirection.Input, ServerConfiguration_Status_Code),
                };

                this.ExecuteNonQuery("Servers_SetConfigurationStatus", prms);
            }

            /// <summary>
            /// Returns the helper's task without async/await, so nothing runs after the procedure
            /// completes. Exceptions the helper throws before producing its task reach the caller
            /// directly instead of being stored in the task.
            /// </summary>
            public System.Threading.Tasks.Task Servers_SetConfigurationStatusAsync(
                int? Server_Id,
                string ServerConfigurationType_Name,
                string ServerConfigurationKey_Name,
                string ServerConfiguration_Status_Code)
            {
                var prms = new GenericDbParameter[]
                {
                    new GenericDbParameter("@Server_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Server_Id),
                    new GenericDbParameter("@ServerConfigurationType_Name", System.Data.DbType.String, 50, System.Data.ParameterDirection.Input, ServerConfigurationType_Name),
                    new GenericDbParameter("@ServerConfigurationKey_Name", System.Data.DbType.String, 255, System.Data.ParameterDirection.Input, ServerConfigurationKey_Name),
                    new GenericDbParameter("@ServerConfiguration_Status_Code", System.Data.DbType.AnsiStringFixedLength, 1, System.Data.ParameterDirection.Input, ServerConfiguration_Status_Code),
                };

                return this.ExecuteNonQueryAsync("Servers_SetConfigurationStatus", prms);
            }

            /// <summary>
            /// Passes a server id and the id of the execution the data was collected on to
            /// Servers_SetUnknownConfiguration. Both are nullable Int32 inputs passed through
            /// unchanged.
            /// </summary>
            public void Servers_SetUnknownConfiguration(
                int? Server_Id,
                int? CollectedOn_Execution_Id)
            {
                var prms = new GenericDbParameter[]
                {
                    new GenericDbParameter("@Server_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Server_Id),
                    new GenericDbParameter("@CollectedOn_Execution_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, CollectedOn_Execution_Id),
                };

                this.ExecuteNonQuery("Servers_SetUnknownConfiguration", prms);
            }

            public System.Threading.Tasks.Task Servers_SetUnknownConfigurationAsync(
                int? Server_Id,
                int? CollectedOn_Execution_Id)
            {
                var prms = new GenericDbParameter[]
                {
                    new GenericDbParameter("@Server_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Server_Id),
                    new GenericDbParameter("@CollectedOn_Execution_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, CollectedOn_Execution_Id),
                };

                return this.ExecuteNonQueryAsync("Servers_SetUnknownConfiguration", prms);
            }

            /// <summary>
            /// Sends a server id and a status code to Servers_UpdateServerStatus. The code is
            /// declared AnsiStringFixedLength with length 5, so a code longer than five characters
            /// exceeds that declaration.
            /// </summary>
            public void Servers_UpdateServerStatus(
                int? Server_Id,
                string ServerStatus_Code)
            {
                var prms = new GenericDbParameter[]
                {
                    new GenericDbParameter("@Server_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Server_Id),
                    new GenericDbParameter("@ServerStatus_Code", System.Data.DbType.AnsiStringFixedLength, 5, System.Data.ParameterDirection.Input, ServerStatus_Code),
                };

                this.ExecuteNonQuery("Servers_UpdateServerStatus", prms);
            }

            public System.Threading.Tasks.Task Servers_UpdateServerStatusAsync(
                int? Server_Id,
                string ServerStatus_Code)
            {
                var prms = new GenericDbParameter[]
                {
                    new GenericDbParameter("@Server_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Server_Id),
                    new GenericDbParameter("@ServerStatus_Code", System.Data.DbType.AnsiStringFixedLength, 5, System.Data.ParameterDirection.Input, ServerStatus_Code),
                };

                return this.ExecuteNonQueryAsync("Servers_UpdateServerStatus", prms);
            }

            /// <summary>
            /// Runs UserDirectories_CreateOrUpdateDirectory and returns the id the procedure leaves
            /// in its InputOutput parameter. It returns null when a database null comes back. The
            /// caller's id, possibly null, is sent in the same parameter.
            /// </summary>
            public int? UserDirectories_CreateOrUpdateDirectory(
                string UserDirectory_Name,
                string UserDirectory_Configuration,
                int? UserDirectory_Id = null)
            {
                // The id must stay at index 2 because the read-back below, and the async twin's
                // ExecuteScalarAsync call, address it by that position. Reordering the array would
                // make them return the name or configuration parameter instead.
                var prms = new GenericDbParameter[]
                {
                    new GenericDbParameter("@UserDirectory_Name", System.Data.DbType.String, 50, System.Data.ParameterDirection.Input, UserDirectory_Name),
                    new GenericDbParameter("@UserDirectory_Configuration", System.Data.DbType.Xml, 0, System.Data.ParameterDirection.Input, UserDirectory_Configuration),
                    new GenericDbParameter("@UserDirectory_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.InputOutput, UserDirectory_Id),
                };

                // The id is read from the parameter object after this call, so the helper must
                // write the procedure's output back into the parameter's Value. No result set is
                // read.
                this.ExecuteNonQuery("UserDirectories_CreateOrUpdateDirectory", prms);

                // A database null arrives as DBNull.Value, and casting that to int? would throw
                // InvalidCastException, so it is turned into a C# null first.
                if (Convert.IsDBNull(prms[2].Value))
                    return null;

                // Unboxing to int? succeeds only when the object holds an Int32. For example, a
                // boxed 12 returns 12, but a boxed Int64 would throw InvalidCastException.
                return (int?)prms[2].Value;
            }

            /// <summary>
            /// Sends the same three parameters as the sync version, but the result comes from
            /// ExecuteScalarAsync with index 2, the position the sync version reads by hand.
            /// </summary>
            public System.Threading.Tasks.Task<int?> UserDirectories_CreateOrUpdateDirectoryAsync(
                string UserDirectory_Name,
                string UserDirectory_Configuration,
                int? UserDirectory_Id = null)
            {
                var prms = new GenericDbParameter[]
                {
                    new GenericDbParameter("@UserDirectory_Name", System.Data.DbType.String, 50, System.Data.ParameterDirection.Input, UserDirectory_Name),
                    new GenericDbParameter("@UserDirectory_Configuration", System.Data.DbType.Xml, 0, System.Data.ParameterDirection.Input, UserDirectory_Configuration),
                    new GenericDbParameter("@UserDirectory_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.InputOutput, UserDirectory_Id),
                };

                return this.ExecuteScalarAsync<int?>("UserDirectories_CreateOrUpdateDirectory", prms, 2);
            }

            /// <summary>
            /// Passes a single directory id to UserDirectories_DeleteDirectory and reads nothing
            /// back.
            /// </summary>
            public void UserDirectories_DeleteDirectory(
                int? UserDirectory_Id)
            {
                var prms = new GenericDbParameter[]
                {
                    new GenericDbParameter("@UserDirectory_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, UserDirectory_Id),
                };

                this.ExecuteNonQuery("UserDirectories_DeleteDirectory", prms);
            }

            public System.Threading.Tasks.Task UserDirectories_DeleteDirectoryAsync(
                int? UserDirectory_Id)
            {
                var prms = new GenericDbParameter[]
                {
                    new GenericDbParameter("@UserDirectory_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, UserDirectory_Id),
                };

                return this.ExecuteNonQueryAsync("UserDirectories_DeleteDirectory", prms);
            }

            /// <summary>
            /// The procedure takes no parameters, so an empty array is passed. The rows come back
            /// as an IEnumerable from EnumerateTable, while the async twin returns an IList.
            /// </summary>
            public System.Collections.Generic.IEnumerable<Tables.UserDirectories> UserDirectories_GetDirectories()
            {
                var prms = new GenericDbParameter[]
                {
                };

                // The sequence is returned exactly as EnumerateTable produces it. Whether
                // enumerating it twice reruns the procedure depends on that helper, so callers
                // needing repeated passes can copy it into a list.
                return this.EnumerateTable<Tables.UserDirectories>("UserDirectories_GetDirectories", prms);
            }

            /// <summary>
            /// Uses the same empty parameter set as the sync method. The rows arrive as an IList
            /// once the task completes.
            /// </summary>
            public System.Threading.Tasks.Task<System.Collections.Generic.IList<Tables.UserDirectories>> UserDirectories_GetDirectoriesAsync()
            {
                var prms = new GenericDbParameter[]
                {
                };

                return this.ExecuteTableAsync<Tables.UserDirectories>("UserDirectories_GetDirectories", prms);
            }

            /// <summary>
            /// Sends a group name and an XML document of users to Users_CreateOrUpdateGroup. The
            /// name is declared AnsiString with 50, and the XML text goes as DbType.Xml, with its
            /// expected shape set by the procedure.
            /// </summary>
            public void Users_CreateOrUpdateGroup(
                string Group_Name,
                string Users_Xml)
            {
                var prms = new GenericDbParameter[]
                {
                    new GenericDbParameter("@Group_Name", System.Data.DbType.AnsiString, 50, System.Data.ParameterDirection.Input, Group_Name),
                    new GenericDbParameter("@Users_Xml", System.Data.DbType.Xml, 0, System.Data.ParameterDirection.Input, Users_Xml),
                };

                this.ExecuteNonQuery("Users_CreateOrUpdateGroup", prms);
            }

            public System.Threading.Tasks.Task Users_CreateOrUpdateGroupAsync(
                string Group_Name,
                string Users_Xml)
            {
                var prms = new GenericDbParameter[]
                {
                    new GenericDbParameter("@Group_Name", System.Data.DbType.AnsiString, 50, System.Data.ParameterDirection.Input, Group_Name),
                    new GenericDbParameter("@Users_Xml", System.Data.DbType.Xml, 0, System.Data.ParameterDirection.Input, Users_Xml),
                };

                return this.ExecuteNonQueryAsync("Users_CreateOrUpdateGroup", prms);
            }

            /// <summary>
            /// Sends a user name, display name, email address, groups XML and an optional
            /// change-password flag to Users_CreateOrUpdateUser, and reads nothing back.
            /// </summary>
            public void Users_CreateOrUpdateUser(
                string User_Name,
                string Display_Name,
                string Email_Address,
                string Groups_Xml,
                Privobex.Data.YNIndicator? ChangePasswordOnLogin_Indicator)
            {
                // User_Name goes as String, while Display_Name and Email_Address go as AnsiString.
                // The flag is converted with ToString, which yields the enum member's name, so
                // those names must fit the one-character fixed-length parameter. A null flag is
                // sent as null.
                var prms = new GenericDbParameter[]
                {
                    new GenericDbParameter("@User_Name", System.Data.DbType.String, 255, System.Data.ParameterDirection.Input, User_Name),
                    new GenericDbParameter("@Display_Name", System.Data.DbType.AnsiString, 100, System.Data.ParameterDirection.Input, Display_Name),
                    new GenericDbParameter("@Email_Address", System.Data.DbType.AnsiString, 250, System.Data.ParameterDirection.Input, Email_Address),
                    new GenericDbParameter("@Groups_Xml", System.Data.DbType.Xml, 0, System.Data.ParameterDirection.Input, Groups_Xml),
                    new GenericDbParameter("@ChangePasswordOnLogin_Indicator", System.Data.DbType.AnsiStringFixedLength, 1, System.Data.ParameterDirection.Input, ChangePasswordOnLogin_Indicator.HasValue ? ChangePasswordOnLogin_Indicator.ToString() : null),
                };

                this.ExecuteNonQuery("Users_CreateOrUpdateUser", prms);
            }

            /// <summary>
            /// Async twin that builds the identical five parameters, with the same flag conversion,
            /// and returns the helper's task directly.
            /// </summary>
            public System.Threading.Tasks.Task Users_CreateOrUpdateUserAsync(
                string User_Name,
                string Display_Name,
                string Email_Address,
                string Groups_Xml,
                Privobex.Data.YNIndicator? ChangePasswordOnLogin_Indicator)
            {
                var prms = new GenericDbParameter[]
                {
                    new GenericDbParameter("@User_Name", System.Data.DbType.String, 255, System.Data.ParameterDirection.Input, User_Name),
                    new GenericDbParameter("@Display_Name", System.Data.DbType.AnsiString, 100, System.Data.ParameterDirection.Input, Display_Name),
                    new GenericDbParameter("@Email_Address", System.Data.DbType.AnsiString, 250, System.Data.ParameterDirection.Input, Email_Address),
                    new GenericDbParameter("@Groups_Xml", System.Data.DbType.Xml, 0, System.Data.ParameterDirection.Input, Groups_Xml),
                    new GenericDbParameter("@ChangePasswordOnLogin_Indicator", System.Data.DbType.AnsiStringFixedLength, 1, System.Data.ParameterDirection.Input, ChangePasswordOnLogin_Indicator.HasValue ? ChangePasswordOnLogin_Indicator.ToString() : null),
                };

                return this.ExecuteNonQueryAsync("Users_CreateOrUpdateUser", prms);
            }

            /// <summary>
            /// Passes a group name to Users_DeleteGroup, using the same AnsiString 50 declaration
            /// as the other group methods.
            /// </summary>
            public void Users_DeleteGroup(
                string Group_Name)
            {
                var prms = new GenericDbParameter[]
                {
                    new GenericDbParameter("@Group_Name", System.Data.DbType.AnsiString, 50, System.Data.ParameterDirection.Input, Group_Name),
                };

                this.ExecuteNonQuery("Users_DeleteGroup", prms);
            }

            public System.Threading.Tasks.Task Users_DeleteGroupAsync(
                string Group_Name)
            {
                var prms = new GenericDbParameter[]
                {
                    new GenericDbParameter("@Group_Name", System.Data.DbType.AnsiString, 50, System.Data.ParameterDirection.Input, Group_Name),
                };

                return this.ExecuteNonQueryAsync("Users_DeleteGroup", prms);
            }

            /// <summary>
            /// Passes a user name to Users_DeleteUser. Here it is declared AnsiString with 255,
            /// while Users_CreateOrUpdateUser and Users_GetUser send it as String with the same
            /// length.
            /// </summary>
            public void Users_DeleteUser(
                string User_Name)
            {
                var prms = new GenericDbParameter[]
                {
                    new GenericDbParameter("@User_Name", System.Data.DbType.AnsiString, 255, System.Data.ParameterDirection.Input, User_Name),
                };

                this.ExecuteNonQuery("Users_DeleteUser", prms);
            }

            public System.Threading.Tasks.Task Users_DeleteUserAsync(
                string User_Name)
            {
                var prms = new GenericDbParameter[]
                {
                    new GenericDbParameter("@User_Name", System.Data.DbType.AnsiString, 255, System.Data.ParameterDirection.Input, User_Name),
                };

                return this.ExecuteNonQueryAsync("Users_DeleteUser", prms);
            }

            /// <summary>
            /// Takes no parameters and returns Groups rows through EnumerateTable.
            /// </summary>
            public System.Collections.Generic.IEnumerable<Tables.Groups> Users_GetGroups()
            {
                var prms = new GenericDbParameter[]
                {
                };

                return this.EnumerateTable<Tables.Groups>("Users_GetGroups", prms);
            }

            public System.Threading.Tasks.Task<System.Collections.Generic.IList<Tables.Groups>> Users_GetGroupsAsync()
            {
                var prms = new GenericDbParameter[]
                {
                };

                return this.ExecuteTableAsync<Tables.Groups>("Users_GetGroups", prms);
            }

            /// <summary>
            /// Runs Users_GetUser for one name and returns two lists from its two result sets,
            /// Users first and UserGroups second. The reads below must keep that order.
            /// </summary>
            public Outputs.Users_GetUser Users_GetUser(
                string User_Name)
            {
                var prms = new GenericDbParameter[]
                {
                    new GenericDbParameter("@User_Name", System.Data.DbType.String, 255, System.Data.ParameterDirection.Input, User_Name),
                };

                var outputs = new Outputs.Users_GetUser();

                using (var results = this.Execute("Users_GetUser", prms))
                {
                    // Rows of the first set are copied into a list now, before the reader moves to
                    // the group set.
                    outputs.Users = StrongDataReader.Read<Tables.Users>(results).ToList();

                    results.Reader.NextResult();
                    outputs.UserGroups = StrongDataReader.Read<Tables.UserGroups>(results).ToList();

                    // Moves past the UserGroups set, the last one read, and the return value is
                    // ignored.
                    results.Reader.NextResult();
                }

                return outputs;
            }

            /// <summary>
            /// Async twin of Users_GetUser. Each ReadAllAsync collects a whole set before the
            /// awaited NextResultAsync advances.
            /// </summary>
            public async System.Threading.Tasks.Task<Outputs.Users_GetUser> Users_GetUserAsync(
                string User_Name)
            {
                var prms = new GenericDbParameter[]
                {
                    new GenericDbParameter("@User_Name", System.Data.DbType.String, 255, System.Data.ParameterDirection.Input, User_Name),
                };

                var outputs = new Outputs.Users_GetUser();

                using (var results = await this.ExecuteAsync("Users_GetUser", prms).ConfigureAwait(false))
                {
                    outputs.Users = await StrongDataReader.ReadAllAsync<Tables.Users>(results).ConfigureAwait(false);

                    await results.Reader.NextResultAsync().ConfigureAwait(false);
                    outputs.UserGroups = await StrongDataReader.ReadAllAsync<Tables.UserGroups>(results).ConfigureAwait(false);

                    await results.Reader.NextResultAsync().ConfigureAwait(false);
                }

                return outputs;
            }

            /// <summary>
            /// Has the same two-set shape as Users_GetUser, Users then UserGroups, but the
            /// procedure takes no parameters, so an empty array is sent.
            /// </summary>
            public Outputs.Users_GetUsers Users_GetUsers()
            {
                var prms = new GenericDbParameter[]
                {
                };

                var outputs = new Outputs.Users_GetUsers();

                using (var results = this.Execute("Users_GetUsers", prms))
                {
                    outputs.Users = StrongDataReader.Read<Tables.Users>(results).ToList();

                    results.Reader.NextResult();
                    outputs.UserGroups = StrongDataReader.Read<Tables.UserGroups>(results).ToList();

                    results.Reader.NextResult();
                }

                return outputs;
            }

            /// <summary>
            /// Async twin of Users_GetUsers, reading the two sets in the same order with
            /// ReadAllAsync.
            /// </summary>
            public async System.Threading.Tasks.Task<Outputs.Users_GetUsers> Users_GetUsersAsync()
            {
                var prms = new GenericDbParameter[]
                {
                };

                var outputs = new Outputs.Users_GetUsers();

                using (var results = await this.ExecuteAsync("Users_GetUsers", prms).ConfigureAwait(false))
                {
                    outputs.Users = await StrongDataReader.ReadAllAsync<Tables.Users>(results).ConfigureAwait(false);

                    await results.Reader.NextResultAsync().ConfigureAwait(false);
                    outputs.UserGroups = await StrongDataReader.ReadAllAsync<Tables.UserGroups>(results).ConfigureAwait(false);

                    await results.Reader.NextResultAsync().ConfigureAwait(false);
                }

                return outputs;
            }

            /// <summary>
            /// Passes a group name to Users_GetUsersInGroup and returns Users rows through
            /// EnumerateTable. The name uses the same AnsiString 50 declaration as the other group
            /// methods.
            /// </summary>
            public System.Collections.Generic.IEnumerable<Tables.Users> Users_GetUsersInGroup(
                string Group_Name)
            {
                var prms = new GenericDbParameter[]
                {
                    new GenericDbParameter("@Group_Name", System.Data.DbType.AnsiString, 50, System.Data.ParameterDirection.Input, Group_Name),
                };

                return this.EnumerateTable<Tables.Users>("Users_GetUsersInGroup", prms);
            }

            public System.Threading.Tasks.Task<System.Collections.Generic.IList<Tables.Users>> Users_GetUsersInGroupAsync(
                string Group_Name)
            {
                var prms = new GenericDbParameter[]
                {
                    new GenericDbParameter("@Group_Name", System.Data.DbType.AnsiString, 50, System.Data.ParameterDirection.Input, Group_Name),
                };

                return this.ExecuteTableAsync<Tables.Users>("Users_GetUsersInGroup", prms);
            }

            /// <summary>
            /// Sends a group name and an optional wildcard flag to Users_SearchGroups. The flag is
            /// converted with ToString as in Users_CreateOrUpdateUser, and null is sent as null.
            /// </summary>
            public System.Collections.Generic.IEnumerable<Tables.Groups> Users_SearchGroups(
                string Group_Name,
                Privobex.Data.YNIndicator? PerformWildcardSearch_Indicator)
            {
                var prms = new GenericDbParameter[]
                {
                    new GenericDbParameter("@Group_Name", System.Data.DbType.AnsiString, 50, System.Data.ParameterDirection.Input, Group_Name),
                    new GenericDbParameter("@PerformWildcardSearch_Indicator", System.Data.DbType.AnsiStringFixedLength, 1, System.Data.ParameterDirection.Input, PerformWildcardSearch_Indicator.HasValue ? PerformWildcardSearch_Indicator.ToString() : null),
                };

                return this.EnumerateTable<Tables.Groups>("Users_SearchGroups", prms);
            }

            /// <summary>
            /// Async twin of Users_SearchGroups with identical parameters. It returns the Groups
            /// rows as an IList.
            /// </summary>
            public System.Threading.Tasks.Task<System.Collections.Generic.IList<Tables.Groups>> Users_SearchGroupsAsync(
                string Group_Name,
                Privobex.Data.YNIndicator? PerformWildcardSearch_Indicator)
            {
                var prms = new GenericDbParameter[]
                {
                    new GenericDbParameter("@Group_Name", System.Data.DbType.AnsiString, 50, System.Data.ParameterDirection.Input, Group_Name),
                    new GenericDbParameter("@PerformWildcardSearch_Indicator", System.Data.DbType.AnsiStringFixedLength, 1, System.Data.ParameterDirection.Input, PerformWildcardSearch_Indicator.HasValue ? PerformWildcardSearch_Indicator.ToString() : null),
                };

                return this.ExecuteTableAsync<Tables.Groups>("Users_SearchGroups", prms);
            }
        }
    }
}
