/*
 * Creates, updates, deletes and reads server roles through stored procedures on the data context.
 * Create-or-update sends seven parameters, and the last of them, @ServerRole_Id, is input-output:
 * the caller's id goes in, and the value left in it after the call is returned. The blocking form
 * reads that slot itself after ExecuteNonQuery, while the async form passes its index to
 * ExecuteScalarAsync, so the array order binds both. Single-role reads return only the first row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Privobex.Data;
using Privobex.Otter.Data.Tables;
using System.Threading.Tasks;

namespace Privobex.Otter.Data
{
    static partial class DB
    {
        public sealed partial class Context
        {
            /// <summary>
            /// Only ServerRole_Name is required. Server ids, dependency role ids and collect
            /// operations are each passed as one comma-separated ANSI string of size -1, and the
            /// description as Unicode of size -1.
            /// </summary>
            public int? ServerRoles_CreateOrUpdateServerRole(string ServerRole_Name, string Description_Text = null, int? Raft_Id = default(int?), string ServerIds_Csv = null, string DependsOnServerRoleIds_Csv = null, string CollectOperations_Csv = null, int? ServerRole_Id = default(int?))
            {
                var parameters = new GenericDbParameter[] 
                {new GenericDbParameter("@ServerRole_Name", DbType.String, 50, ParameterDirection.Input, ServerRole_Name), 
                        new GenericDbParameter("@Description_Text", DbType.String, -1, ParameterDirection.Input, Description_Text), 
                        new GenericDbParameter("@Raft_Id", DbType.Int32, 0, ParameterDirection.Input, Raft_Id), 
                        new GenericDbParameter("@ServerIds_Csv", DbType.AnsiString, -1, ParameterDirection.Input, ServerIds_Csv), 
                        new GenericDbParameter("@DependsOnServerRoleIds_Csv", DbType.AnsiString, -1, ParameterDirection.Input, DependsOnServerRoleIds_Csv), 
                        new GenericDbParameter("@CollectOperations_Csv", DbType.AnsiString, -1, ParameterDirection.Input, CollectOperations_Csv), 
                        new GenericDbParameter("@ServerRole_Id", DbType.Int32, 0, ParameterDirection.InputOutput, ServerRole_Id)};

                // parameters[6] holds the value written back by the procedure only after this call
                // has run, so it is read afterwards.
                this.ExecuteNonQuery("ServerRoles_CreateOrUpdateServerRole", parameters); 
                // A database null arrives as DBNull, not as null, and must be tested before the
                // cast; for example, a returned 42 yields 42, while DBNull yields null.
                if (Convert.IsDBNull(parameters[6].Value))
                    return null;
                return (int?)parameters[6].Value; 

            }
            public Task<int?> ServerRoles_CreateOrUpdateServerRoleAsync(string ServerRole_Name, string Description_Text = null, int? Raft_Id = default(int?), string ServerIds_Csv = null, string DependsOnServerRoleIds_Csv = null, string CollectOperations_Csv = null, int? ServerRole_Id = default(int?))
            {
                var parameters = new GenericDbParameter[] 
                {new GenericDbParameter("@ServerRole_Name", DbType.String, 50, ParameterDirection.Input, ServerRole_Name), 
                        new GenericDbParameter("@Description_Text", DbType.String, -1, ParameterDirection.Input, Description_Text), 
                        new GenericDbParameter("@Raft_Id", DbType.Int32, 0, ParameterDirection.Input, Raft_Id), 
                        new GenericDbParameter("@ServerIds_Csv", DbType.AnsiString, -1, ParameterDirection.Input, ServerIds_Csv), 
                        new GenericDbParameter("@DependsOnServerRoleIds_Csv", DbType.AnsiString, -1, ParameterDirection.Input, DependsOnServerRoleIds_Csv), 
                        new GenericDbParameter("@CollectOperations_Csv", DbType.AnsiString, -1, ParameterDirection.Input, CollectOperations_Csv), 
                        new GenericDbParameter("@ServerRole_Id", DbType.Int32, 0, ParameterDirection.InputOutput, ServerRole_Id)}; 

                // The 6 is the index of @ServerRole_Id in the array above; reordering the
                // parameters means changing this argument too.
                return this.ExecuteScalarAsync<int?>("ServerRoles_CreateOrUpdateServerRole", parameters, 6);

            }

            public void ServerRoles_DeleteServerRole(int? ServerRole_Id)
            {
                this.ExecuteNonQuery("ServerRoles_DeleteServerRole", new GenericDbParameter[] { new GenericDbParameter("@ServerRole_Id", DbType.Int32, 0, ParameterDirection.Input, ServerRole_Id) });
            }
            public Task ServerRoles_DeleteServerRoleAsync(int? ServerRole_Id)
            {
                return this.ExecuteNonQueryAsync("ServerRoles_DeleteServerRole", new GenericDbParameter[] { new GenericDbParameter("@ServerRole_Id", DbType.Int32, 0, ParameterDirection.Input, ServerRole_Id) });
            
            }

            /// <summary>
            /// With no id given, the parameter goes as null; only the first row is returned, or the
            /// default value when no rows come back.
            /// </summary>
            public ServerRoles_Extended ServerRoles_GetServerRole(int? ServerRole_Id = default(int?))
            {
                return this.EnumerateTable<ServerRoles_Extended>("ServerRoles_GetServerRole", new GenericDbParameter[] { new GenericDbParameter("@ServerRole_Id", DbType.Int32, 0, ParameterDirection.Input, ServerRole_Id) }).FirstOrDefault();
            }
            public async Task<ServerRoles_Extended> ServerRoles_GetServerRoleAsync(int? ServerRole_Id = default(int?))
            {
                // Awaits the whole row list, then takes its first entry.
                var results = await this.ExecuteTableAsync<ServerRoles_Extended>("ServerRoles_GetServerRole", new GenericDbParameter[] { new GenericDbParameter("@ServerRole_Id", DbType.Int32, 0, ParameterDirection.Input, ServerRole_Id) }).ConfigureAwait(false);
                return results.FirstOrDefault();
            }

            /// <summary>
            /// Returns the dependency rows for a role as the enumerable from EnumerateTable.
            /// </summary>
            public IEnumerable<ServerRoleDependencies_Extended> ServerRoles_GetServerRoleDependencies(int? ServerRole_Id = default(int?))
            {
                return this.EnumerateTable<ServerRoleDependencies_Extended>("ServerRoles_GetServerRoleDependencies", new GenericDbParameter[] { new GenericDbParameter("@ServerRole_Id", DbType.Int32, 0, ParameterDirection.Input, ServerRole_Id) });
            }
        }
    }
}
