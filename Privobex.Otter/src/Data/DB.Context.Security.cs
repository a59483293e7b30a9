/*
 * Wraps the security stored procedures of the data context as typed calls, each in a blocking form
 * and a Task-returning form that send the same procedure name and parameter list. Each method
 * builds an array of GenericDbParameter values and hands it to a helper of the context
 * (EnumerateTable, ExecuteTableAsync, Execute, ExecuteAsync or ExecuteNonQuery), which maps rows
 * into table types. The role lookups read two result sets in a fixed order from one open result,
 * so their reading steps must match the order in which the procedure returns them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Privobex.Data;
using Privobex.Otter.Data;
using Tables = Privobex.Otter.Data.Tables;

namespace Privobex.Otter.Data
{
    static partial class DB
    {
        public sealed partial class Context
        {
            /// <summary>
            /// Returns privilege rows for one user directory, optionally narrowed by a principal
            /// type code; a null argument is sent unchanged as the parameter value.
            /// </summary>
            public IEnumerable<Tables.Privileges_Extended> Security_GetPrivileges(int? UserDirectory_Id, string PrincipalType_Code = null)
            {
                // Principal type is a fixed-length ANSI parameter of size 1, so a single-character
                // code is expected; the Int32 parameter carries size 0 because a fixed-size type
                // needs no length.
                var parameters = new GenericDbParameter[]
                {new GenericDbParameter("@UserDirectory_Id", DbType.Int32, 0, ParameterDirection.Input, UserDirectory_Id),
                        new GenericDbParameter("@PrincipalType_Code", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, PrincipalType_Code)};

                return this.EnumerateTable<Tables.Privileges_Extended>("Security_GetPrivileges", parameters);
            }
            /// <summary>
            /// Same procedure and parameters as the method above, but the rows come back as a list
            /// inside a Task instead of as an enumerable.
            /// </summary>
            public Task<IList<Tables.Privileges_Extended>> Security_GetPrivilegesAsync(int? UserDirectory_Id, string PrincipalType_Code = null)
            {
                var parameters = new GenericDbParameter[]
                {new GenericDbParameter("@UserDirectory_Id", DbType.Int32, 0, ParameterDirection.Input, UserDirectory_Id),
                        new GenericDbParameter("@PrincipalType_Code", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, PrincipalType_Code)};

                return this.ExecuteTableAsync<Tables.Privileges_Extended>("Security_GetPrivileges", parameters);
            }

            /// <summary>
            /// Fills a Security_GetRole output from two result sets of one call: the role rows
            /// first, then the extended role-task rows.
            /// </summary>
            public DB.Outputs.Security_GetRole Security_GetRole(int? Role_Id)
            {
                var parameters = new GenericDbParameter[] { new GenericDbParameter("@Role_Id", DbType.Int32, 0, ParameterDirection.Input, Role_Id) };
                var output = new DB.Outputs.Security_GetRole();

                // The using block keeps the result, and with it the reader, open across both reads
                // and disposes it once both lists are filled.
                using (var result = this.Execute("Security_GetRole", parameters))
                {
                    // ToList takes every row of this set while the reader still sits on it, before
                    // NextResult moves the reader on.
                    output.Roles = StrongDataReader.Read<Tables.Roles>(result).ToList();
                    result.Reader.NextResult();
                    // This read comes after NextResult, so it maps the second result set; swapping
                    // the two reads would pair each set with the wrong table type.
                    output.RoleTasks_Extended = StrongDataReader.Read<Tables.RoleTasks_Extended>(result).ToList();
                    // Moves the reader past the second set before the result is disposed.
                    result.Reader.NextResult();
                }

                return output;
            }
            /// <summary>
            /// Async twin of Security_GetRole; ReadAllAsync and NextResultAsync are awaited one
            /// after another because they all work on the one shared reader.
            /// </summary>
            public async Task<DB.Outputs.Security_GetRole> Security_GetRoleAsync(int? Role_Id)
            {
                var parameters = new GenericDbParameter[] { new GenericDbParameter("@Role_Id", DbType.Int32, 0, ParameterDirection.Input, Role_Id) };
                var output = new DB.Outputs.Security_GetRole();

                using (var result = await this.ExecuteAsync("Security_GetRole", parameters).ConfigureAwait(false))
                {
                    output.Roles = await StrongDataReader.ReadAllAsync<Tables.Roles>(result).ConfigureAwait(false);
                    await result.Reader.NextResultAsync().ConfigureAwait(false);
                    output.RoleTasks_Extended = await StrongDataReader.ReadAllAsync<Tables.RoleTasks_Extended>(result).ConfigureAwait(false);
                    await result.Reader.NextResultAsync().ConfigureAwait(false);
                }

                return output;
            }

            /// <summary>
            /// Reads the same two result sets as Security_GetRole, but for the list of roles the
            /// procedure returns instead of a single id.
            /// </summary>
            public DB.Outputs.Security_GetRoles Security_GetRoles(YNIndicator? IncludeAnonymous_Indicator = default(YNIndicator?))
            {
                // The indicator is sent as its ToString text when it has a value and as null when
                // it does not, so omitting the argument sends a null parameter.
                var parameters = new GenericDbParameter[]
                {new GenericDbParameter("@IncludeAnonymous_Indicator", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, IncludeAnonymous_Indicator.HasValue ? IncludeAnonymous_Indicator.ToString() : null)};
                var output = new DB.Outputs.Security_GetRoles();

                using (var result = this.Execute("Security_GetRoles", parameters))
                {
                    output.Roles = StrongDataReader.Read<Tables.Roles>(result).ToList();
                    result.Reader.NextResult();
                    output.RoleTasks_Extended = StrongDataReader.Read<Tables.RoleTasks_Extended>(result).ToList();
                    result.Reader.NextResult();
                }

                return output;
            }
            public async Task<DB.Outputs.Security_GetRoles> Security_GetRolesAsync(YNIndicator? IncludeAnonymous_Indicator = default(YNIndicator?))
            {
                var parameters = new GenericDbParameter[]
                {new GenericDbParameter("@IncludeAnonymous_Indicator", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, IncludeAnonymous_Indicator.HasValue ? IncludeAnonymous_Indicator.ToString() : null)};
                var output = new DB.Outputs.Security_GetRoles();

                using (var result = await this.ExecuteAsync("Security_GetRoles", parameters).ConfigureAwait(false))
                {
                    output.Roles = await StrongDataReader.ReadAllAsync<Tables.Roles>(result).ConfigureAwait(false);
                    await result.Reader.NextResultAsync().ConfigureAwait(false);
                    output.RoleTasks_Extended = await StrongDataReader.ReadAllAsync<Tables.RoleTasks_Extended>(result).ConfigureAwait(false);
                    await result.Reader.NextResultAsync().ConfigureAwait(false);
                }

                return output;
            }

            /// <summary>
            /// The procedure takes no parameters, so an empty array is passed.
            /// </summary>
            public IEnumerable<Tables.Tasks> Security_GetTasks()
            {
                return this.EnumerateTable<Tables.Tasks>("Security_GetTasks", new GenericDbParameter[0]);
            }
            public Task<IList<Tables.Tasks>> Security_GetTasksAsync()
            {
                return this.ExecuteTableAsync<Tables.Tasks>("Security_GetTasks", new GenericDbParameter[0]);
            }

            /// <summary>
            /// Fetches privilege rows for one user in a directory, together with the user's group
            /// names given as one comma-separated string; the user name goes as Unicode of up to
            /// 255 characters, while the group list is ANSI with size -1 instead of a fixed length.
            /// </summary>
            public IEnumerable<Tables.Privileges_Extended> Security_GetUserPrivileges(int? UserDirectory_Id, string User_Name, string GroupNames_Csv)
            {
                var parameters = new GenericDbParameter[]
                {new GenericDbParameter("@UserDirectory_Id", DbType.Int32, 0, ParameterDirection.Input, UserDirectory_Id),
                        new GenericDbParameter("@User_Name", DbType.String, 255, ParameterDirection.Input, User_Name),
                        new GenericDbParameter("@GroupNames_Csv", DbType.AnsiString, -1, ParameterDirection.Input, GroupNames_Csv)};

                return this.EnumerateTable<Tables.Privileges_Extended>("Security_GetUserPrivileges", parameters);
            }
            /// <summary>
            /// Same three parameters as the blocking form; keep both arrays in step when changing
            /// either.
            /// </summary>
            public Task<IList<Tables.Privileges_Extended>> Security_GetUserPrivilegesAsync(int? UserDirectory_Id, string User_Name, string GroupNames_Csv)
            {
                var parameters = new GenericDbParameter[]
                {new GenericDbParameter("@UserDirectory_Id", DbType.Int32, 0, ParameterDirection.Input, UserDirectory_Id),
                        new GenericDbParameter("@User_Name", DbType.String, 255, ParameterDirection.Input, User_Name),
                        new GenericDbParameter("@GroupNames_Csv", DbType.AnsiString, -1, ParameterDirection.Input, GroupNames_Csv)};

                return this.ExecuteTableAsync<Tables.Privileges_Extended>("Security_GetUserPrivileges", parameters);
            }

            /// <summary>
            /// Runs the removal as a non-query, so nothing from the procedure comes back to the
            /// caller.
            /// </summary>
            public void Security_RemovePrivilege(int? Privilege_Id)
            {
                this.ExecuteNonQuery("Security_RemovePrivilege", new GenericDbParameter[] { new GenericDbParameter("@Privilege_Id", DbType.Int32, 0, ParameterDirection.Input, Privilege_Id) });
            }
            public Task Security_RemovePrivilegeAsync(int? Privilege_Id)
            {
                return this.ExecuteNonQueryAsync("Security_RemovePrivilege", new GenericDbParameter[] { new GenericDbParameter("@Privilege_Id", DbType.Int32, 0, ParameterDirection.Input, Privilege_Id) });
            }
        }
    }
}
