/*
 * Wraps the server-role and server stored procedures as typed methods on the Context partial
 * class. Each method packs its arguments into a GenericDbParameter array whose names, DbTypes and
 * sizes describe the procedure's parameters. It then hands the procedure name and array to one of
 * Context's execution helpers. Most operations come as a synchronous method and an Async twin that
 * call the same procedure with identical parameters, so a change to one must be mirrored in the
 * other. Two special cases stand out: the server lookups read four result sets in fixed order into
 * an Outputs object, and the server upsert returns an id read back from an in-out parameter.
 */
#pragma warning disable 1591

using System.Linq;

namespace Privobex.Otter.Data
{
	public static partial class DB
	{
		public sealed partial class Context
		{
			/// <summary>
			/// Returns a task for role dependency rows and has no synchronous twin here. When
			/// ServerRole_Id is omitted it is sent as a null value, and the procedure decides what
			/// that means.
			/// </summary>
			public System.Threading.Tasks.Task<System.Collections.Generic.IList<Tables.ServerRoleDependencies_Extended>> ServerRoles_GetServerRoleDependenciesAsync(
				int? ServerRole_Id = null
			)
			{
				// Every Int32 parameter in this file gets size 0, since integers carry no declared
				// length; only the string-like parameters get a size.
				var _args = new Privobex.Data.GenericDbParameter[] { 
					new Privobex.Data.GenericDbParameter("@ServerRole_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, ServerRole_Id),
				};
				// The procedure name is a plain string literal, so renaming the procedure in the
				// database means editing it here and in every method that names it.
				return ExecuteTableAsync<Tables.ServerRoleDependencies_Extended>("ServerRoles_GetServerRoleDependencies", _args);
			}

			/// <summary>
			/// Synchronous twin that returns an IEnumerable from EnumerateTable, while the Async
			/// form returns an IList from ExecuteTableAsync. Callers that need Count or indexing
			/// must use the Async form or copy the rows.
			/// </summary>
			public System.Collections.Generic.IEnumerable<Tables.ServerRoles_Extended> ServerRoles_GetServerRoles()
			{
				// An empty array is still built because the helpers take an argument array on each
				// call.
				var _args = new Privobex.Data.GenericDbParameter[] { 
				};
				return EnumerateTable<Tables.ServerRoles_Extended>("ServerRoles_GetServerRoles", _args);
			}
			/// <summary>
			/// Calls the same procedure as the synchronous version with the same empty parameter
			/// list.
			/// </summary>
			public System.Threading.Tasks.Task<System.Collections.Generic.IList<Tables.ServerRoles_Extended>> ServerRoles_GetServerRolesAsync()
			{
				var _args = new Privobex.Data.GenericDbParameter[] { 
				};
				return ExecuteTableAsync<Tables.ServerRoles_Extended>("ServerRoles_GetServerRoles", _args);
			}

			/// <summary>
			/// Both filters are optional and default to null. Environment_Id comes first, so a
			/// caller passing only a role id must name the argument.
			/// </summary>
			public System.Collections.Generic.IEnumerable<Tables.ServerRolesEnvironments_Merged> ServerRoles_GetServerRolesEnvironments(
				int? Environment_Id = null,
				int? ServerRole_Id = null
			)
			{
				// Holds the same two parameters, with the same types and order, as the Async twin;
				// edit both arrays together.
				var _args = new Privobex.Data.GenericDbParameter[] { 
					new Privobex.Data.GenericDbParameter("@Environment_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Environment_Id),
					new Privobex.Data.GenericDbParameter("@ServerRole_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, ServerRole_Id),
				};
				return EnumerateTable<Tables.ServerRolesEnvironments_Merged>("ServerRoles_GetServerRolesEnvironments", _args);
			}
			/// <summary>
			/// Async twin of the environment lookup, producing an IList of merged rows once
			/// awaited.
			/// </summary>
			public System.Threading.Tasks.Task<System.Collections.Generic.IList<Tables.ServerRolesEnvironments_Merged>> ServerRoles_GetServerRolesEnvironmentsAsync(
				int? Environment_Id = null,
				int? ServerRole_Id = null
			)
			{
				var _args = new Privobex.Data.GenericDbParameter[] { 
					new Privobex.Data.GenericDbParameter("@Environment_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Environment_Id),
					new Privobex.Data.GenericDbParameter("@ServerRole_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, ServerRole_Id),
				};
				return ExecuteTableAsync<Tables.ServerRolesEnvironments_Merged>("ServerRoles_GetServerRolesEnvironments", _args);
			}

			/// <summary>
			/// Searches roles by environment and a one-character configuration status code, both
			/// optional.
			/// </summary>
			public System.Collections.Generic.IEnumerable<Tables.ServerRoles_Extended> ServerRoles_SearchServerRoles(
				int? Environment_Id = null,
				string ServerConfiguration_Status_Code = null
			)
			{
				// The status code is declared as a fixed-length, one-character non-Unicode value,
				// so callers should pass a single character, matching the size used by
				// Servers_CreateOrUpdateConfiguration.
				var _args = new Privobex.Data.GenericDbParameter[] { 
					new Privobex.Data.GenericDbParameter("@Environment_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Environment_Id),
					new Privobex.Data.GenericDbParameter("@ServerConfiguration_Status_Code", System.Data.DbType.AnsiStringFixedLength, 1, System.Data.ParameterDirection.Input, ServerConfiguration_Status_Code),
				};
				return EnumerateTable<Tables.ServerRoles_Extended>("ServerRoles_SearchServerRoles", _args);
			}
			/// <summary>
			/// Async twin of the role search, with an identical parameter declaration.
			/// </summary>
			public System.Threading.Tasks.Task<System.Collections.Generic.IList<Tables.ServerRoles_Extended>> ServerRoles_SearchServerRolesAsync(
				int? Environment_Id = null,
				string ServerConfiguration_Status_Code = null
			)
			{
				var _args = new Privobex.Data.GenericDbParameter[] { 
					new Privobex.Data.GenericDbParameter("@Environment_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Environment_Id),
					new Privobex.Data.GenericDbParameter("@ServerConfiguration_Status_Code", System.Data.DbType.AnsiStringFixedLength, 1, System.Data.ParameterDirection.Input, ServerConfiguration_Status_Code),
				};
				return ExecuteTableAsync<Tables.ServerRoles_Extended>("ServerRoles_SearchServerRoles", _args);
			}

			/// <summary>
			/// Writes a configuration record for a server. All seven arguments must be supplied at
			/// the call site, though each may be null, and nothing is returned.
			/// </summary>
			public void Servers_CreateOrUpdateConfiguration(
				int? Server_Id,
				string ServerConfigurationType_Name,
				string ServerConfigurationKey_Name,
				int? CollectedOn_Execution_Id,
				int? CollectedFor_ServerRole_Id,
				string ServerConfiguration_Status_Code,
				string ServerConfiguration_Configuration
			)
			{
				// The names are declared as Unicode strings of 50 and 255 characters and the
				// status code as one ANSI character. The configuration text is sent with
				// DbType.Xml, so it is expected to hold XML text.
				var _args = new Privobex.Data.GenericDbParameter[] { 
					new Privobex.Data.GenericDbParameter("@Server_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Server_Id),
					new Privobex.Data.GenericDbParameter("@ServerConfigurationType_Name", System.Data.DbType.String, 50, System.Data.ParameterDirection.Input, ServerConfigurationType_Name),
					new Privobex.Data.GenericDbParameter("@ServerConfigurationKey_Name", System.Data.DbType.String, 255, System.Data.ParameterDirection.Input, ServerConfigurationKey_Name),
					new Privobex.Data.GenericDbParameter("@CollectedOn_Execution_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, CollectedOn_Execution_Id),
					new Privobex.Data.GenericDbParameter("@CollectedFor_ServerRole_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, CollectedFor_ServerRole_Id),
					new Privobex.Data.GenericDbParameter("@ServerConfiguration_Status_Code", System.Data.DbType.AnsiStringFixedLength, 1, System.Data.ParameterDirection.Input, ServerConfiguration_Status_Code),
					new Privobex.Data.GenericDbParameter("@ServerConfiguration_Configuration", System.Data.DbType.Xml, 0, System.Data.ParameterDirection.Input, ServerConfiguration_Configuration),
				};
				// Whatever ExecuteNonQuery yields is not used, so the caller gets no row count
				// from this method.
				ExecuteNonQuery("Servers_CreateOrUpdateConfiguration", _args);
			}
			/// <summary>
			/// Returns the helper's task directly instead of awaiting it; the caller must await it
			/// to know the write has completed.
			/// </summary>
			public System.Threading.Tasks.Task Servers_CreateOrUpdateConfigurationAsync(
				int? Server_Id,
				string ServerConfigurationType_Name,
				string ServerConfigurationKey_Name,
				int? CollectedOn_Execution_Id,
				int? CollectedFor_ServerRole_Id,
				string ServerConfiguration_Status_Code,
				string ServerConfiguration_Configuration
			)
			{
				var _args = new Privobex.Data.GenericDbParameter[] { 
					new Privobex.Data.GenericDbParameter("@Server_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Server_Id),
					new Privobex.Data.GenericDbParameter("@ServerConfigurationType_Name", System.Data.DbType.String, 50, System.Data.ParameterDirection.Input, ServerConfigurationType_Name),
					new Privobex.Data.GenericDbParameter("@ServerConfigurationKey_Name", System.Data.DbType.String, 255, System.Data.ParameterDirection.Input, ServerConfigurationKey_Name),
					new Privobex.Data.GenericDbParameter("@CollectedOn_Execution_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, CollectedOn_Execution_Id),
					new Privobex.Data.GenericDbParameter("@CollectedFor_ServerRole_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, CollectedFor_ServerRole_Id),
					new Privobex.Data.GenericDbParameter("@ServerConfiguration_Status_Code", System.Data.DbType.AnsiStringFixedLength, 1, System.Data.ParameterDirection.Input, ServerConfiguration_Status_Code),
					new Privobex.Data.GenericDbParameter("@ServerConfiguration_Configuration", System.Data.DbType.Xml, 0, System.Data.ParameterDirection.Input, ServerConfiguration_Configuration),
				};
				return ExecuteNonQueryAsync("Servers_CreateOrUpdateConfiguration", _args);
			}

			/// <summary>
			/// Creates or updates a server and returns an id. Server_Id is both sent and read back,
			/// so the result is whatever the procedure leaves in that parameter, whether or not an
			/// id was passed in.
			/// </summary>
			public int? Servers_CreateOrUpdateServer(
				string Server_Name,
				string RoutineExecutionType_Code,
				int? Host_Id = null,
				string ServerRoleIds_Csv = null,
				string EnvironmentIds_Csv = null,
				string Agent_Configuration = null,
				int? Raft_Id = null,
				Privobex.Data.YNIndicator? Active_Indicator = null,
				string CollectOperations_Csv = null,
				int? Server_Id = null
			)
			{
				// The CSV parameters pack several values into one string and are sized -1 rather
				// than given a fixed length; the two id lists are Unicode while
				// CollectOperations_Csv is AnsiString. Active_Indicator?.ToString() sends null
				// when no value is given, otherwise the enum's text in a one-character field.
				var _args = new Privobex.Data.GenericDbParameter[] { 
					new Privobex.Data.GenericDbParameter("@Server_Name", System.Data.DbType.String, 50, System.Data.ParameterDirection.Input, Server_Name),
					new Privobex.Data.GenericDbParameter("@RoutineExecutionType_Code", System.Data.DbType.AnsiStringFixedLength, 1, System.Data.ParameterDirection.Input, RoutineExecutionType_Code),
					new Privobex.Data.GenericDbParameter("@Host_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Host_Id),
					new Privobex.Data.GenericDbParameter("@ServerRoleIds_Csv", System.Data.DbType.String, -1, System.Data.ParameterDirection.Input, ServerRoleIds_Csv),
					new Privobex.Data.GenericDbParameter("@EnvironmentIds_Csv", System.Data.DbType.String, -1, System.Data.ParameterDirection.Input, EnvironmentIds_Csv),
					new Privobex.Data.GenericDbParameter("@Agent_Configuration", System.Data.DbType.Xml, 0, System.Data.ParameterDirection.Input, Agent_Configuration),
					new Privobex.Data.GenericDbParameter("@Raft_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Raft_Id),
					new Privobex.Data.GenericDbParameter("@Active_Indicator", System.Data.DbType.AnsiStringFixedLength, 1, System.Data.ParameterDirection.Input, Active_Indicator?.ToString()),
					new Privobex.Data.GenericDbParameter("@CollectOperations_Csv", System.Data.DbType.AnsiString, -1, System.Data.ParameterDirection.Input, CollectOperations_Csv),
					new Privobex.Data.GenericDbParameter("@Server_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.InputOutput, Server_Id),
				};
				// Server_Id must stay at index 9: the next line reads the output from that fixed
				// position, and the Async twin passes the same index. Inserting a parameter
				// earlier in the array would read the wrong value.
				ExecuteNonQuery("Servers_CreateOrUpdateServer", _args);
				// The output is either DBNull, mapped to null, or a boxed int unboxed by the int?
				// cast. For example, a procedure that writes 42 yields 42, and one that leaves the
				// output null yields null.
				return System.Convert.IsDBNull(_args[9].Value) ? default(int?) : (int?)_args[9].Value;
			}
			/// <summary>
			/// Async twin of the upsert, with the same parameter array and the same position for
			/// Server_Id.
			/// </summary>
			public System.Threading.Tasks.Task<int?> Servers_CreateOrUpdateServerAsync(
				string Server_Name,
				string RoutineExecutionType_Code,
				int? Host_Id = null,
				string ServerRoleIds_Csv = null,
				string EnvironmentIds_Csv = null,
				string Agent_Configuration = null,
				int? Raft_Id = null,
				Privobex.Data.YNIndicator? Active_Indicator = null,
				string CollectOperations_Csv = null,
				int? Server_Id = null
			)
			{
				var _args = new Privobex.Data.GenericDbParameter[] { 
					new Privobex.Data.GenericDbParameter("@Server_Name", System.Data.DbType.String, 50, System.Data.ParameterDirection.Input, Server_Name),
					new Privobex.Data.GenericDbParameter("@RoutineExecutionType_Code", System.Data.DbType.AnsiStringFixedLength, 1, System.Data.ParameterDirection.Input, RoutineExecutionType_Code),
					new Privobex.Data.GenericDbParameter("@Host_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Host_Id),
					new Privobex.Data.GenericDbParameter("@ServerRoleIds_Csv", System.Data.DbType.String, -1, System.Data.ParameterDirection.Input, ServerRoleIds_Csv),
					new Privobex.Data.GenericDbParameter("@EnvironmentIds_Csv", System.Data.DbType.String, -1, System.Data.ParameterDirection.Input, EnvironmentIds_Csv),
					new Privobex.Data.GenericDbParameter("@Agent_Configuration", System.Data.DbType.Xml, 0, System.Data.ParameterDirection.Input, Agent_Configuration),
					new Privobex.Data.GenericDbParameter("@Raft_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Raft_Id),
					new Privobex.Data.GenericDbParameter("@Active_Indicator", System.Data.DbType.AnsiStringFixedLength, 1, System.Data.ParameterDirection.Input, Active_Indicator?.ToString()),
					new Privobex.Data.GenericDbParameter("@CollectOperations_Csv", System.Data.DbType.AnsiString, -1, System.Data.ParameterDirection.Input, CollectOperations_Csv),
					new Privobex.Data.GenericDbParameter("@Server_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.InputOutput, Server_Id),
				};
				// Passes index 9, the position of the in-out Server_Id parameter, so the returned
				// value corresponds to what the synchronous version reads after execution.
				return ExecuteScalarAsync<int?>("Servers_CreateOrUpdateServer", _args, 9);
			}

			/// <summary>
			/// Deletes by id and returns nothing, so this method does not report whether a matching
			/// server existed.
			/// </summary>
			public void Servers_DeleteServer(
				int? Server_Id
			)
			{
				var _args = new Privobex.Data.GenericDbParameter[] { 
					new Privobex.Data.GenericDbParameter("@Server_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Server_Id),
				};
				ExecuteNonQuery("Servers_DeleteServer", _args);
			}
			/// <summary>
			/// Async twin of the delete, returning the helper's task without awaiting it.
			/// </summary>
			public System.Threading.Tasks.Task Servers_DeleteServerAsync(
				int? Server_Id
			)
			{
				var _args = new Privobex.Data.GenericDbParameter[] { 
					new Privobex.Data.GenericDbParameter("@Server_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Server_Id),
				};
				return ExecuteNonQueryAsync("Servers_DeleteServer", _args);
			}

			/// <summary>
			/// Loads one server with its configurations, environments and roles from a single
			/// procedure call and fills a Servers_GetServer output object.
			/// </summary>
			public DB.Outputs.Servers_GetServer Servers_GetServer(
				int? Server_Id
			)
			{
				var _args = new Privobex.Data.GenericDbParameter[] { 
					new Privobex.Data.GenericDbParameter("@Server_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Server_Id),
				};
				// The output object is created before execution so it can be filled set by set
				// inside the using block.
				var _outputs = new Outputs.Servers_GetServer();
				// The using block disposes the execution result when reading finishes or when a
				// read throws.
				using (var _result = Execute("Servers_GetServer", _args))
				{
					// ToList reads the current set completely before NextResult advances the
					// reader, so the stored list never depends on the reader's later position.
					_outputs.Servers_Extended = Privobex.Data.StrongDataReader.Read<Tables.Servers_Extended>(_result).ToList();
					// The four reads must follow the procedure's result-set order: servers,
					// configurations, environments, roles. Changing the order of the procedure's
					// sets without changing this sequence would map rows onto the wrong Tables
					// types.
					_result.Reader.NextResult();
					_outputs.ServerConfigurations_Extended = Privobex.Data.StrongDataReader.Read<Tables.ServerConfigurations_Extended>(_result).ToList();
					_result.Reader.NextResult();
					_outputs.Environments_Extended = Privobex.Data.StrongDataReader.Read<Tables.Environments_Extended>(_result).ToList();
					_result.Reader.NextResult();
					_outputs.ServerRoles_Extended = Privobex.Data.StrongDataReader.Read<Tables.ServerRoles_Extended>(_result).ToList();
					// The last NextResult moves past the final set read here. Its return value,
					// like those of the earlier calls, is ignored, so the code does not check how
					// many sets the procedure produced.
					_result.Reader.NextResult();
				}
				return _outputs;
			}
			/// <summary>
			/// Async form of Servers_GetServer. ConfigureAwait(false) on each await lets
			/// continuations run without the captured synchronization context.
			/// </summary>
			public async System.Threading.Tasks.Task<DB.Outputs.Servers_GetServer> Servers_GetServerAsync(
				int? Server_Id
			)
			{
				var _args = new Privobex.Data.GenericDbParameter[] { 
					new Privobex.Data.GenericDbParameter("@Server_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Server_Id),
				};
				var _outputs = new Outputs.Servers_GetServer();
				using (var _result = await ExecuteAsync("Servers_GetServer", _args).ConfigureAwait(false))
				{
					// Each ReadAllAsync result is awaited and assigned before NextResultAsync is
					// awaited, keeping the same set-by-set order as the synchronous method.
					_outputs.Servers_Extended = await Privobex.Data.StrongDataReader.ReadAllAsync<Tables.Servers_Extended>(_result).ConfigureAwait(false);
                    await _result.Reader.NextResultAsync().ConfigureAwait(false);
					_outputs.ServerConfigurations_Extended = await Privobex.Data.StrongDataReader.ReadAllAsync<Tables.ServerConfigurations_Extended>(_result).ConfigureAwait(false);
                    await _result.Reader.NextResultAsync().ConfigureAwait(false);
					_outputs.Environments_Extended = await Privobex.Data.StrongDataReader.ReadAllAsync<Tables.Environments_Extended>(_result).ConfigureAwait(false);
                    await _result.Reader.NextResultAsync().ConfigureAwait(false);
					_outputs.ServerRoles_Extended = await Privobex.Data.StrongDataReader.ReadAllAsync<Tables.ServerRoles_Extended>(_result).ConfigureAwait(false);
                    // As in the synchronous version, this advances past the last set and its
                    // result is not inspected.
                    await _result.Reader.NextResultAsync().ConfigureAwait(false);
				}
				return _outputs;
			}

			/// <summary>
			/// Performs the same four-set load as Servers_GetServer, but keyed by a server name of
			/// up to 50 characters and filling a Servers_GetServerByName object; both read the same
			/// Tables types in the same order.
			/// </summary>
			public DB.Outputs.Servers_GetServerByName Servers_GetServerByName(
				string Server_Name
			)
			{
				var _args = new Privobex.Data.GenericDbParameter[] { 
					new Privobex.Data.GenericDbParameter("@Server_Name", System.Data.DbType.String, 50, System.Data.ParameterDirection.Input, Server_Name),
				};
				// A separate output type is filled here, though its four properties are assigned
				// the same row types as in the by-id lookup.
				var _outputs = new Outputs.Servers_GetServerByName();
				using (var _result = Execute("Servers_GetServerByName", _args))
				{
					_outputs.Servers_Extended = Privobex.Data.StrongDataReader.Read<Tables.Servers_Extended>(_result).ToList();
					_result.Reader.NextResult();
					_outputs.ServerConfigurations_Extended = Privobex.Data.StrongDataReader.Read<Tables.ServerConfigurations_Extended>(_result).ToList();
					_result.Reader.NextResult();
					_outputs.Environments_Extended = Privobex.Data.StrongDataReader.Read<Tables.Environments_Extended>(_result).ToList();
					_result.Reader.NextResult();
					_outputs.ServerRoles_Extended = Privobex.Data.StrongDataReader.Read<Tables.ServerRoles_Extended>(_result).ToList();
					_result.Reader.NextResult();
				}
				return _outputs;
			}
			/// <summary>
			/// Async by-name lookup. Each set is awaited before the reader advances, in the same
			/// order as the synchronous version.
			/// </summary>
			public async System.Threading.Tasks.Task<DB.Outputs.Servers_GetServerByName> Servers_GetServerByNameAsync(
				string Server_Name
			)
			{
				var _args = new Privobex.Data.GenericDbParameter[] { 
					new Privobex.Data.GenericDbParameter("@Server_Name", System.Data.DbType.String, 50, System.Data.ParameterDirection.Input, Server_Name),
				};
				var _outputs = new Outputs.Servers_GetServerByName();
				using (var _result = await ExecuteAsync("Servers_GetServerByName", _args).ConfigureAwait(false))
				{
					_outputs.Servers_Extended = await Privobex.Data.StrongDataReader.ReadAllAsync<Tables.Servers_Extended>(_result).ConfigureAwait(false);
                    await _result.Reader.NextResultAsync().ConfigureAwait(false);
					_outputs.ServerConfigurations_Extended = await Privobex.Data.StrongDataReader.ReadAllAsync<Tables.ServerConfigurations_Extended>(_result).ConfigureAwait(false);
                    await _result.Reader.NextResultAsync().ConfigureAwait(false);
					_outputs.Environments_Extended = await Privobex.Data.StrongDataReader.ReadAllAsync<Tables.Environments_Extended>(_result).ConfigureAwait(false);
                    await _result.Reader.NextResultAsync().ConfigureAwait(false);
					_outputs.ServerRoles_Extended = await Privobex.Data.StrongDataReader.ReadAllAsync<Tables.ServerRoles_Extended>(_result).ConfigureAwait(false);
                    await _result.Reader.NextResultAsync().ConfigureAwait(false);
				}
				return _outputs;
			}

			/// <summary>
			/// Lists servers. IncludeInactive_Indicator is sent as its ToString text, or as null
			/// when omitted, in a one-character field, the same way Active_Indicator is sent in the
			/// upsert.
			/// </summary>
			public System.Collections.Generic.IEnumerable<Tables.Servers_Extended> Servers_GetServers(
				Privobex.Data.YNIndicator? IncludeInactive_Indicator = null
			)
			{
				var _args = new Privobex.Data.GenericDbParameter[] { 
					new Privobex.Data.GenericDbParameter("@IncludeInactive_Indicator", System.Data.DbType.AnsiStringFixedLength, 1, System.Data.ParameterDirection.Input, IncludeInactive_Indicator?.ToString()),
				};
				return EnumerateTable<Tables.Servers_Extended>("Servers_GetServers", _args);
			}
			/// <summary>
			/// Async twin that returns an IList from ExecuteTableAsync for the same procedure and
			/// parameter.
			/// </summary>
			public System.Threading.Tasks.Task<System.Collections.Generic.IList<Tables.Servers_Extended>> Servers_GetServersAsync(
				Privobex.Data.YNIndicator? IncludeInactive_Indicator = null
			)
			{
				var _args = new Privobex.Data.GenericDbParameter[] { 
					new Privobex.Data.GenericDbParameter("@IncludeInactive_Indicator", System.Data.DbType.AnsiStringFixedLength, 1, System.Data.ParameterDirection.Input, IncludeInactive_Indicator?.ToString()),
				};
				return ExecuteTableAsync<Tables.Servers_Extended>("Servers_GetServers", _args);
			}

			/// <summary>
			/// Looks up servers by role name, passed as a Unicode string declared with size 50 like
			/// the other name parameters here.
			/// </summary>
			public System.Collections.Generic.IEnumerable<Tables.Servers_Extended> Servers_GetServersByRoleName(
				string ServerRole_Name
			)
			{
				var _args = new Privobex.Data.GenericDbParameter[] { 
					new Privobex.Data.GenericDbParameter("@ServerRole_Name", System.Data.DbType.String, 50, System.Data.ParameterDirection.Input, ServerRole_Name),
				};
				return EnumerateTable<Tables.Servers_Extended>("Servers_GetServersByRoleName", _args);
			}
			/// <summary>
			/// Async twin of the role-name lookup; keep its parameter declaration identical to the
			/// synchronous one.
			/// </summary>
			public System.Threading.Tasks.Task<System.Collections.Generic.IList<Tables.Servers_Extended>> Servers_GetServersByRoleNameAsync(
				string ServerRole_Name
			)
			{
				var _args = new Privobex.Data.GenericDbParameter[] { 
					new Privobex.Data.GenericDbParameter("@ServerRole_Name", System.Data.DbType.String, 50, System.Data.ParameterDirection.Input, ServerRole_Name),
				};
				return ExecuteTableAsync<Tables.Servers_Extended>("Servers_GetServersByRoleName", _args);
			}

		}
	}
}

#pragma warning restore 1591
