/*
 * Wraps stored procedures as strongly typed calls on the shared context class, covering
 * credentials, environments, environment-server links and executions with their log scopes and
 * entries. Each method builds a fresh GenericDbParameter array, names a procedure and passes both
 * to an inherited helper: EnumerateTable or ExecuteTableAsync for row sets, and ExecuteNonQuery,
 * ExecuteNonQueryAsync or ExecuteScalarAsync for commands. Single-row reads take the first row
 * with FirstOrDefault. The two create methods get their result back through an InputOutput
 * parameter found by its index in the array. Every synchronous method has an asynchronous twin
 * with the same parameter list, except Executions_GetLogEntries, and the twins must be changed
 * together.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using Privobex.Diagnostics;
using Privobex.Data;

namespace Privobex.Otter.Data
{
    public static partial class DB
    {
        /// <summary>
        /// Custom data context for this application that exposes stored procedures as methods.
        /// </summary>
        public sealed partial class Context : OtterDatabaseContext
        {
            /// <summary>
            /// Returns a Credentials_Extended table entity.
            /// </summary>
            public Tables.Credentials_Extended Credentials_GetCredential(
                int? Credential_Id
            )
            {
                // The id is declared Int32 with size 0, since a fixed-width type needs no length.
                // A null id is handed to the parameter as it is, and nothing in this method
                // rejects it.
                GenericDbParameter[] _parameters = {
                    new GenericDbParameter("@Credential_Id", DbType.Int32, 0, ParameterDirection.Input, Credential_Id)
                };
                // FirstOrDefault keeps only the first row the procedure yields. If several rows
                // come back the rest are dropped. If none come back the caller gets the type's
                // default, null for a class, rather than an exception.
                return EnumerateTable<Tables.Credentials_Extended>("Credentials_GetCredential", _parameters).FirstOrDefault();
            }

            /// <summary>
            /// Asynchronously returns a Credentials_Extended table entity.
            /// </summary>
            public async System.Threading.Tasks.Task<Tables.Credentials_Extended> Credentials_GetCredentialAsync(
                int? Credential_Id
            )
            {
                // Rebuilt on every call and matching the synchronous overload entry for entry, so
                // a change to one list has to be mirrored in the other.
                GenericDbParameter[] _parameters = {
                    new GenericDbParameter("@Credential_Id", DbType.Int32, 0, ParameterDirection.Input, Credential_Id)
                };
                // The await unwraps the IList the helper completes with, and FirstOrDefault then
                // picks its first row, or the default when the list is empty.
                // ConfigureAwait(false) lets the continuation run without resuming on the caller's
                // synchronization context.
                return (await this.ExecuteTableAsync<Tables.Credentials_Extended>("Credentials_GetCredential", _parameters).ConfigureAwait(false)).FirstOrDefault();
            }

            /// <summary>
            /// Returns a Credentials_Extended table entity.
            /// </summary>
            public Tables.Credentials_Extended Credentials_GetCredentialByName(
                string CredentialType_Name,
                string Credential_Name
            )
            {
                // Both names are declared DbType.String, a Unicode string, with a length of 50.
                // The order of the two entries matches the method's parameters: type name first,
                // then credential name.
                GenericDbParameter[] _parameters = {
                    new GenericDbParameter("@CredentialType_Name", DbType.String, 50, ParameterDirection.Input, CredentialType_Name),
                    new GenericDbParameter("@Credential_Name", DbType.String, 50, ParameterDirection.Input, Credential_Name)
                };
                // As in the lookup by id, only the first returned row is kept, and an empty result
                // yields the default value instead of throwing.
                return EnumerateTable<Tables.Credentials_Extended>("Credentials_GetCredentialByName", _parameters).FirstOrDefault();
            }

            /// <summary>
            /// Asynchronously returns a Credentials_Extended table entity.
            /// </summary>
            public async System.Threading.Tasks.Task<Tables.Credentials_Extended> Credentials_GetCredentialByNameAsync(
                string CredentialType_Name,
                string Credential_Name
            )
            {
                // The same two 50-character string parameters, in the same order, as the
                // synchronous lookup by name.
                GenericDbParameter[] _parameters = {
                    new GenericDbParameter("@CredentialType_Name", DbType.String, 50, ParameterDirection.Input, CredentialType_Name),
                    new GenericDbParameter("@Credential_Name", DbType.String, 50, ParameterDirection.Input, Credential_Name)
                };
                // The first row of the awaited list is returned, or the default when the procedure
                // yields no rows.
                return (await this.ExecuteTableAsync<Tables.Credentials_Extended>("Credentials_GetCredentialByName", _parameters).ConfigureAwait(false)).FirstOrDefault();
            }

            /// <summary>
            /// Returns a collection of Credentials_Extended table entities.
            /// </summary>
            public IEnumerable<Tables.Credentials_Extended> Credentials_GetCredentials()
            {
                // The procedure takes no arguments, so an empty array is passed instead of null.
                GenericDbParameter[] _parameters = {
                };
                // The helper's sequence is returned without FirstOrDefault, so every row the
                // procedure yields reaches the caller.
                return EnumerateTable<Tables.Credentials_Extended>("Credentials_GetCredentials", _parameters);
            }

            /// <summary>
            /// Asynchronously returns a collection of Credentials_Extended table entities.
            /// </summary>
            public System.Threading.Tasks.Task<IList<Tables.Credentials_Extended>> Credentials_GetCredentialsAsync()
            {
                // An empty argument list, as in the synchronous version.
                GenericDbParameter[] _parameters = {
                };
                // The method is not marked async, so the helper's Task is returned directly and no
                // state machine is added. An exception the helper throws before it creates its
                // Task reaches the caller at the call itself, not at the await.
                return this.ExecuteTableAsync<Tables.Credentials_Extended>("Credentials_GetCredentials", _parameters);
            }

            /// <summary>
            /// Calls Environments_CreateOrUpdateEnvironment
            /// </summary>
            public int? Environments_CreateOrUpdateEnvironment(
                string Environment_Name,
                string ServerIds_Csv,
                int? Parent_Environment_Id,
                int? Environment_Id = null
            )
            {
                // The order of these entries matters: index 3 is the InputOutput @Environment_Id,
                // which carries the caller's id in and a value back out. @ServerIds_Csv is
                // AnsiString with size -1, the ADO.NET convention for a length without a fixed
                // bound, unlike the 50-character name.
                GenericDbParameter[] _parameters = {
                    new GenericDbParameter("@Environment_Name", DbType.String, 50, ParameterDirection.Input, Environment_Name),
                    new GenericDbParameter("@ServerIds_Csv", DbType.AnsiString, -1, ParameterDirection.Input, ServerIds_Csv),
                    new GenericDbParameter("@Parent_Environment_Id", DbType.Int32, 0, ParameterDirection.Input, Parent_Environment_Id),
                    new GenericDbParameter("@Environment_Id", DbType.Int32, 0, ParameterDirection.InputOutput, Environment_Id)
                };
                // The next line reads the @Environment_Id output from _parameters[3].Value, so
                // this call must run before it.
                this.ExecuteNonQuery("Environments_CreateOrUpdateEnvironment", _parameters);
                // A DBNull output becomes a C# null. Any other value is unboxed by the cast to
                // int?, which succeeds only for a boxed Int32; for example, a returned 42 gives
                // 42. If the array is reordered without updating index 3, this line reads a
                // different parameter.
                return System.Convert.IsDBNull(_parameters[3].Value) ? (int?)null : (int?)_parameters[3].Value;
            }

            /// <summary>
            /// Asynchronously calls Environments_CreateOrUpdateEnvironment
            /// </summary>
            public System.Threading.Tasks.Task<int?> Environments_CreateOrUpdateEnvironmentAsync(
                string Environment_Name,
                string ServerIds_Csv,
                int? Parent_Environment_Id,
                int? Environment_Id = null
            )
            {
                // Identical to the synchronous list, including position 3 for @Environment_Id,
                // which the next line refers to by index.
                GenericDbParameter[] _parameters = {
                    new GenericDbParameter("@Environment_Name", DbType.String, 50, ParameterDirection.Input, Environment_Name),
                    new GenericDbParameter("@ServerIds_Csv", DbType.AnsiString, -1, ParameterDirection.Input, ServerIds_Csv),
                    new GenericDbParameter("@Parent_Environment_Id", DbType.Int32, 0, ParameterDirection.Input, Parent_Environment_Id),
                    new GenericDbParameter("@Environment_Id", DbType.Int32, 0, ParameterDirection.InputOutput, Environment_Id)
                };
                // The trailing 3 is the array index of @Environment_Id, the same slot the
                // synchronous method reads. The array order and this index must stay in step.
                return this.ExecuteScalarAsync<int?>("Environments_CreateOrUpdateEnvironment", _parameters, 3);
            }

            /// <summary>
            /// Calls Environments_DeleteEnvironment
            /// </summary>
            public void Environments_DeleteEnvironment(
                int? Environment_Id
            )
            {
                // Here @Environment_Id is Input only, so nothing is read back from the array
                // afterwards.
                GenericDbParameter[] _parameters = {
                    new GenericDbParameter("@Environment_Id", DbType.Int32, 0, ParameterDirection.Input, Environment_Id)
                };
                // The method returns void, so whatever ExecuteNonQuery yields is not passed on to
                // the caller.
                this.ExecuteNonQuery("Environments_DeleteEnvironment", _parameters);
            }

            /// <summary>
            /// Asynchronously calls Environments_DeleteEnvironment
            /// </summary>
            public System.Threading.Tasks.Task Environments_DeleteEnvironmentAsync(
                int? Environment_Id
            )
            {
                // The same single Input parameter as the synchronous delete.
                GenericDbParameter[] _parameters = {
                    new GenericDbParameter("@Environment_Id", DbType.Int32, 0, ParameterDirection.Input, Environment_Id)
                };
                // The helper's Task is returned unawaited, so the caller must await it to observe
                // completion or failure.
                return this.ExecuteNonQueryAsync("Environments_DeleteEnvironment", _parameters);
            }

            /// <summary>
            /// Returns a Environments_Extended table entity.
            /// </summary>
            public Tables.Environments_Extended Environments_GetEnvironment(
                int? Environment_Id
            )
            {
                // The id is the only filter and is sent as a nullable Int32.
                GenericDbParameter[] _parameters = {
                    new GenericDbParameter("@Environment_Id", DbType.Int32, 0, ParameterDirection.Input, Environment_Id)
                };
                // Only the first row is kept, and an empty result gives the default value.
                return EnumerateTable<Tables.Environments_Extended>("Environments_GetEnvironment", _parameters).FirstOrDefault();
            }

            /// <summary>
            /// Asynchronously returns a Environments_Extended table entity.
            /// </summary>
            public async System.Threading.Tasks.Task<Tables.Environments_Extended> Environments_GetEnvironmentAsync(
                int? Environment_Id
            )
            {
                // Mirrors the synchronous lookup's single parameter.
                GenericDbParameter[] _parameters = {
                    new GenericDbParameter("@Environment_Id", DbType.Int32, 0, ParameterDirection.Input, Environment_Id)
                };
                // The awaited list is reduced to its first element, or to the default when empty,
                // without resuming on the caller's context.
                return (await this.ExecuteTableAsync<Tables.Environments_Extended>("Environments_GetEnvironment", _parameters).ConfigureAwait(false)).FirstOrDefault();
            }

            /// <summary>
            /// Returns a collection of Environments_Extended table entities.
            /// </summary>
            public IEnumerable<Tables.Environments_Extended> Environments_GetEnvironments()
            {
                // No arguments, so the array is empty.
                GenericDbParameter[] _parameters = {
                };
                // All rows are passed through without filtering in this method.
                return EnumerateTable<Tables.Environments_Extended>("Environments_GetEnvironments", _parameters);
            }

            /// <summary>
            /// Asynchronously returns a collection of Environments_Extended table entities.
            /// </summary>
            public System.Threading.Tasks.Task<IList<Tables.Environments_Extended>> Environments_GetEnvironmentsAsync()
            {
                // Empty for the same reason as in the synchronous version.
                GenericDbParameter[] _parameters = {
                };
                // The helper's Task is passed through directly rather than awaited here.
                return this.ExecuteTableAsync<Tables.Environments_Extended>("Environments_GetEnvironments", _parameters);
            }

            /// <summary>
            /// Returns a collection of Environments_Extended table entities.
            /// </summary>
            public IEnumerable<Tables.Environments_Extended> Environments_GetEnvironmentsForContext(
                int? Server_Id = null,
                int? ServerRole_Id = null,
                int? Execution_Id = null,
                int? Job_Id = null
            )
            {
                // All four filters default to null, so a caller can supply any subset, for example
                // only Server_Id = 5 with the other three sent as null. How the null filters are
                // treated is decided by the procedure, not here.
                GenericDbParameter[] _parameters = {
                    new GenericDbParameter("@Server_Id", DbType.Int32, 0, ParameterDirection.Input, Server_Id),
                    new GenericDbParameter("@ServerRole_Id", DbType.Int32, 0, ParameterDirection.Input, ServerRole_Id),
                    new GenericDbParameter("@Execution_Id", DbType.Int32, 0, ParameterDirection.Input, Execution_Id),
                    new GenericDbParameter("@Job_Id", DbType.Int32, 0, ParameterDirection.Input, Job_Id)
                };
                // Every row the procedure returns for the given filters reaches the caller.
                return EnumerateTable<Tables.Environments_Extended>("Environments_GetEnvironmentsForContext", _parameters);
            }

            /// <summary>
            /// Asynchronously returns a collection of Environments_Extended table entities.
            /// </summary>
            public System.Threading.Tasks.Task<IList<Tables.Environments_Extended>> Environments_GetEnvironmentsForContextAsync(
                int? Server_Id = null,
                int? ServerRole_Id = null,
                int? Execution_Id = null,
                int? Job_Id = null
            )
            {
                // The same four optional filters, in the same order, as the synchronous version.
                GenericDbParameter[] _parameters = {
                    new GenericDbParameter("@Server_Id", DbType.Int32, 0, ParameterDirection.Input, Server_Id),
                    new GenericDbParameter("@ServerRole_Id", DbType.Int32, 0, ParameterDirection.Input, ServerRole_Id),
                    new GenericDbParameter("@Execution_Id", DbType.Int32, 0, ParameterDirection.Input, Execution_Id),
                    new GenericDbParameter("@Job_Id", DbType.Int32, 0, ParameterDirection.Input, Job_Id)
                };
                // Returns the helper's Task of IList directly.
                return this.ExecuteTableAsync<Tables.Environments_Extended>("Environments_GetEnvironmentsForContext", _parameters);
            }

            /// <summary>
            /// Returns a collection of EnvironmentServers table entities.
            /// </summary>
            public IEnumerable<Tables.EnvironmentServers> EnvironmentServers_GetEnvironmentServers()
            {
                // No arguments, so the array is empty.
                GenericDbParameter[] _parameters = {
                };
                // Yields the procedure's rows as EnvironmentServers entities, with no filtering in
                // this method.
                return EnumerateTable<Tables.EnvironmentServers>("EnvironmentServers_GetEnvironmentServers", _parameters);
            }

            /// <summary>
            /// Asynchronously returns a collection of EnvironmentServers table entities.
            /// </summary>
            public System.Threading.Tasks.Task<IList<Tables.EnvironmentServers>> EnvironmentServers_GetEnvironmentServersAsync()
            {
                // Empty, as in the synchronous version.
                GenericDbParameter[] _parameters = {
                };
                // The Task is returned unawaited, so exceptions surface at the caller's await.
                return this.ExecuteTableAsync<Tables.EnvironmentServers>("EnvironmentServers_GetEnvironmentServers", _parameters);
            }

            /// <summary>
            /// Calls Executions_AddLogEntry
            /// </summary>
            public void Executions_AddLogEntry(
                int? Execution_Id,
                int? Scope_Sequence,
                int? LogEntry_Level,
                byte[] LogEntry_Text,
                DateTime? LogEntry_Date
            )
            {
                // @LogEntry_Text is Binary with size -1, so the caller must already have turned
                // the text into bytes, and no fixed length bound is declared. @LogEntry_Date is
                // DateTime with size 0, and all five values are Input only.
                GenericDbParameter[] _parameters = {
                    new GenericDbParameter("@Execution_Id", DbType.Int32, 0, ParameterDirection.Input, Execution_Id),
                    new GenericDbParameter("@Scope_Sequence", DbType.Int32, 0, ParameterDirection.Input, Scope_Sequence),
                    new GenericDbParameter("@LogEntry_Level", DbType.Int32, 0, ParameterDirection.Input, LogEntry_Level),
                    new GenericDbParameter("@LogEntry_Text", DbType.Binary, -1, ParameterDirection.Input, LogEntry_Text),
                    new GenericDbParameter("@LogEntry_Date", DbType.DateTime, 0, ParameterDirection.Input, LogEntry_Date)
                };
                // Nothing is returned, so the caller gets no identifier or count for the entry it
                // added.
                this.ExecuteNonQuery("Executions_AddLogEntry", _parameters);
            }

            /// <summary>
            /// Asynchronously calls Executions_AddLogEntry
            /// </summary>
            public System.Threading.Tasks.Task Executions_AddLogEntryAsync(
                int? Execution_Id,
                int? Scope_Sequence,
                int? LogEntry_Level,
                byte[] LogEntry_Text,
                DateTime? LogEntry_Date
            )
            {
                // Must match the synchronous list entry for entry, including the Binary text
                // parameter.
                GenericDbParameter[] _parameters = {
                    new GenericDbParameter("@Execution_Id", DbType.Int32, 0, ParameterDirection.Input, Execution_Id),
                    new GenericDbParameter("@Scope_Sequence", DbType.Int32, 0, ParameterDirection.Input, Scope_Sequence),
                    new GenericDbParameter("@LogEntry_Level", DbType.Int32, 0, ParameterDirection.Input, LogEntry_Level),
                    new GenericDbParameter("@LogEntry_Text", DbType.Binary, -1, ParameterDirection.Input, LogEntry_Text),
                    new GenericDbParameter("@LogEntry_Date", DbType.DateTime, 0, ParameterDirection.Input, LogEntry_Date)
                };
                // The caller must await the returned Task to know the entry has been written.
                return this.ExecuteNonQueryAsync("Executions_AddLogEntry", _parameters);
            }

            /// <summary>
            /// Calls Executions_CompleteExecution
            /// </summary>
            public void Executions_CompleteExecution(
                int? Execution_Id,
                DateTime? End_Date,
                string ExecutionStatus_Code,
                YNIndicator? DriftDetected_Indicator = null
            )
            {
                // DriftDetected_Indicator?.ToString() gives null when the argument is omitted, and
                // otherwise the enum member's name. That name is sent as a one-character
                // AnsiStringFixedLength, so it must fit in that length. ExecutionStatus_Code is
                // passed the same way as a single fixed ANSI character.
                GenericDbParameter[] _parameters = {
                    new GenericDbParameter("@Execution_Id", DbType.Int32, 0, ParameterDirection.Input, Execution_Id),
                    new GenericDbParameter("@End_Date", DbType.DateTime, 0, ParameterDirection.Input, End_Date),
                    new GenericDbParameter("@ExecutionStatus_Code", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, ExecutionStatus_Code),
                    new GenericDbParameter("@DriftDetected_Indicator", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, DriftDetected_Indicator?.ToString())
                };
                // Runs as a command with no output parameters, so nothing is read back.
                this.ExecuteNonQuery("Executions_CompleteExecution", _parameters);
            }

            /// <summary>
            /// Asynchronously calls Executions_CompleteExecution
            /// </summary>
            public System.Threading.Tasks.Task Executions_CompleteExecutionAsync(
                int? Execution_Id,
                DateTime? End_Date,
                string ExecutionStatus_Code,
                YNIndicator? DriftDetected_Indicator = null
            )
            {
                // The same fixed-length handling for the status code and the optional indicator as
                // the synchronous version.
                GenericDbParameter[] _parameters = {
                    new GenericDbParameter("@Execution_Id", DbType.Int32, 0, ParameterDirection.Input, Execution_Id),
                    new GenericDbParameter("@End_Date", DbType.DateTime, 0, ParameterDirection.Input, End_Date),
                    new GenericDbParameter("@ExecutionStatus_Code", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, ExecutionStatus_Code),
                    new GenericDbParameter("@DriftDetected_Indicator", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, DriftDetected_Indicator?.ToString())
                };
                // Returns the helper's Task without awaiting it.
                return this.ExecuteNonQueryAsync("Executions_CompleteExecution", _parameters);
            }

            /// <summary>
            /// Calls Executions_CompleteLogScope
            /// </summary>
            public void Executions_CompleteLogScope(
                int? Execution_Id,
                int? Scope_Sequence,
                DateTime? End_Date
            )
            {
                // The Execution_Id and Scope_Sequence pair names the scope being closed. The
                // sequence is the kind of value Executions_CreateLogScope returns.
                GenericDbParameter[] _parameters = {
                    new GenericDbParameter("@Execution_Id", DbType.Int32, 0, ParameterDirection.Input, Execution_Id),
                    new GenericDbParameter("@Scope_Sequence", DbType.Int32, 0, ParameterDirection.Input, Scope_Sequence),
                    new GenericDbParameter("@End_Date", DbType.DateTime, 0, ParameterDirection.Input, End_Date)
                };
                // No result is read back, because every parameter here is Input.
                this.ExecuteNonQuery("Executions_CompleteLogScope", _parameters);
            }

            /// <summary>
            /// Asynchronously calls Executions_CompleteLogScope
            /// </summary>
            public System.Threading.Tasks.Task Executions_CompleteLogScopeAsync(
                int? Execution_Id,
                int? Scope_Sequence,
                DateTime? End_Date
            )
            {
                // Same three Input parameters, in the same order, as the synchronous version.
                GenericDbParameter[] _parameters = {
                    new GenericDbParameter("@Execution_Id", DbType.Int32, 0, ParameterDirection.Input, Execution_Id),
                    new GenericDbParameter("@Scope_Sequence", DbType.Int32, 0, ParameterDirection.Input, Scope_Sequence),
                    new GenericDbParameter("@End_Date", DbType.DateTime, 0, ParameterDirection.Input, End_Date)
                };
                // The returned Task completes when the helper's call does.
                return this.ExecuteNonQueryAsync("Executions_CompleteLogScope", _parameters);
            }

            /// <summary>
            /// Calls Executions_CreateLogScope
            /// </summary>
            public int? Executions_CreateLogScope(
                int? Execution_Id,
                byte[] Scope_Name,
                int? Parent_Scope_Sequence,
                DateTime? Start_Date,
                int? Scope_Sequence = null
            )
            {
                // @Scope_Name is Binary with size -1, like log text. @Scope_Sequence sits at index
                // 4 as InputOutput, defaults to null, and carries the sequence back after
                // execution.
                GenericDbParameter[] _parameters = {
                    new GenericDbParameter("@Execution_Id", DbType.Int32, 0, ParameterDirection.Input, Execution_Id),
                    new GenericDbParameter("@Scope_Name", DbType.Binary, -1, ParameterDirection.Input, Scope_Name),
                    new GenericDbParameter("@Parent_Scope_Sequence", DbType.Int32, 0, ParameterDirection.Input, Parent_Scope_Sequence),
                    new GenericDbParameter("@Start_Date", DbType.DateTime, 0, ParameterDirection.Input, Start_Date),
                    new GenericDbParameter("@Scope_Sequence", DbType.Int32, 0, ParameterDirection.InputOutput, Scope_Sequence)
                };
                // This call must run before the next line reads _parameters[4].Value.
                this.ExecuteNonQuery("Executions_CreateLogScope", _parameters);
                // DBNull maps to null, and otherwise the boxed Int32 is unboxed; for example, a
                // returned 7 gives 7. The index 4 has to follow the position of @Scope_Sequence in
                // the array above.
                return System.Convert.IsDBNull(_parameters[4].Value) ? (int?)null : (int?)_parameters[4].Value;
            }

            /// <summary>
            /// Asynchronously calls Executions_CreateLogScope
            /// </summary>
            public System.Threading.Tasks.Task<int?> Executions_CreateLogScopeAsync(
                int? Execution_Id,
                byte[] Scope_Name,
                int? Parent_Scope_Sequence,
                DateTime? Start_Date,
                int? Scope_Sequence = null
            )
            {
                // Identical to the synchronous list, with @Scope_Sequence kept at position 4 for
                // the index passed on the next line.
                GenericDbParameter[] _parameters = {
                    new GenericDbParameter("@Execution_Id", DbType.Int32, 0, ParameterDirection.Input, Execution_Id),
                    new GenericDbParameter("@Scope_Name", DbType.Binary, -1, ParameterDirection.Input, Scope_Name),
                    new GenericDbParameter("@Parent_Scope_Sequence", DbType.Int32, 0, ParameterDirection.Input, Parent_Scope_Sequence),
                    new GenericDbParameter("@Start_Date", DbType.DateTime, 0, ParameterDirection.Input, Start_Date),
                    new GenericDbParameter("@Scope_Sequence", DbType.Int32, 0, ParameterDirection.InputOutput, Scope_Sequence)
                };
                // The trailing 4 is the array index of the InputOutput @Scope_Sequence, matching
                // the slot the synchronous method reads.
                return this.ExecuteScalarAsync<int?>("Executions_CreateLogScope", _parameters, 4);
            }

            /// <summary>
            /// Calls Executions_DeleteExecution
            /// </summary>
            public void Executions_DeleteExecution(
                int? Execution_Id
            )
            {
                // A single Input id, and nothing is read back.
                GenericDbParameter[] _parameters = {
                    new GenericDbParameter("@Execution_Id", DbType.Int32, 0, ParameterDirection.Input, Execution_Id)
                };
                // The method returns void, so the outcome of the delete is not reported to the
                // caller.
                this.ExecuteNonQuery("Executions_DeleteExecution", _parameters);
            }

            /// <summary>
            /// Asynchronously calls Executions_DeleteExecution
            /// </summary>
            public System.Threading.Tasks.Task Executions_DeleteExecutionAsync(
                int? Execution_Id
            )
            {
                // The same single parameter as the synchronous delete.
                GenericDbParameter[] _parameters = {
                    new GenericDbParameter("@Execution_Id", DbType.Int32, 0, ParameterDirection.Input, Execution_Id)
                };
                // The caller must await the Task to observe completion or any failure.
                return this.ExecuteNonQueryAsync("Executions_DeleteExecution", _parameters);
            }

            /// <summary>
            /// Returns a Executions_Extended table entity.
            /// </summary>
            public Tables.Executions_Extended Executions_GetExecution(
                int? Execution_Id
            )
            {
                // The id is the only filter and is sent as a nullable Int32.
                GenericDbParameter[] _parameters = {
                    new GenericDbParameter("@Execution_Id", DbType.Int32, 0, ParameterDirection.Input, Execution_Id)
                };
                // Only the first row is kept, and when no row comes back the default value is
                // returned instead of an exception.
                return EnumerateTable<Tables.Executions_Extended>("Executions_GetExecution", _parameters).FirstOrDefault();
            }

            /// <summary>
            /// Asynchronously returns a Executions_Extended table entity.
            /// </summary>
            public async System.Threading.Tasks.Task<Tables.Executions_Extended> Executions_GetExecutionAsync(
                int? Execution_Id
            )
            {
                // Mirrors the synchronous lookup's parameter.
                GenericDbParameter[] _parameters = {
                    new GenericDbParameter("@Execution_Id", DbType.Int32, 0, ParameterDirection.Input, Execution_Id)
                };
                // The awaited list is reduced to its first element, or to the default when empty.
                return (await this.ExecuteTableAsync<Tables.Executions_Extended>("Executions_GetExecution", _parameters).ConfigureAwait(false)).FirstOrDefault();
            }

            /// <summary>
            /// Returns a collection of ScopedExecutionLogs table entities.
            /// </summary>
            public IEnumerable<Tables.ScopedExecutionLogs> Executions_GetExecutionLogScopes(
                int? Execution_Id
            )
            {
                // One Input id selects the execution whose scopes are read.
                GenericDbParameter[] _parameters = {
                    new GenericDbParameter("@Execution_Id", DbType.Int32, 0, ParameterDirection.Input, Execution_Id)
                };
                // All returned rows are passed through as ScopedExecutionLogs entities.
                return EnumerateTable<Tables.ScopedExecutionLogs>("Executions_GetExecutionLogScopes", _parameters);
            }

            /// <summary>
            /// Asynchronously returns a collection of ScopedExecutionLogs table entities.
            /// </summary>
            public System.Threading.Tasks.Task<IList<Tables.ScopedExecutionLogs>> Executions_GetExecutionLogScopesAsync(
                int? Execution_Id
            )
            {
                // Same single parameter as the synchronous version.
                GenericDbParameter[] _parameters = {
                    new GenericDbParameter("@Execution_Id", DbType.Int32, 0, ParameterDirection.Input, Execution_Id)
                };
                // Returns the helper's Task of IList unawaited.
                return this.ExecuteTableAsync<Tables.ScopedExecutionLogs>("Executions_GetExecutionLogScopes", _parameters);
            }

            /// <summary>
            /// Returns a collection of Executions_Extended table entities.
            /// </summary>
            public IEnumerable<Tables.Executions_Extended> Executions_GetExecutions(
                int? Execution_Count = null,
                string ExecutionRunState_Code = null,
                string ExecutionStatus_Code = null,
                string ExecutionMode_Code = null
            )
            {
                // Execution_Count is an Int32, and the three codes are single-character fixed ANSI
                // strings. Every filter defaults to null, so a call with no arguments sends four
                // null values and leaves all filtering to the procedure.
                GenericDbParameter[] _parameters = {
                    new GenericDbParameter("@Execution_Count", DbType.Int32, 0, ParameterDirection.Input, Execution_Count),
                    new GenericDbParameter("@ExecutionRunState_Code", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, ExecutionRunState_Code),
                    new GenericDbParameter("@ExecutionStatus_Code", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, ExecutionStatus_Code),
                    new GenericDbParameter("@ExecutionMode_Code", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, ExecutionMode_Code)
                };
                // Every row the procedure returns for these filters reaches the caller.
                return EnumerateTable<Tables.Executions_Extended>("Executions_GetExecutions", _parameters);
            }

            /// <summary>
            /// Asynchronously returns a collection of Executions_Extended table entities.
            /// </summary>
            public System.Threading.Tasks.Task<IList<Tables.Executions_Extended>> Executions_GetExecutionsAsync(
                int? Execution_Count = null,
                string ExecutionRunState_Code = null,
                string ExecutionStatus_Code = null,
                string ExecutionMode_Code = null
            )
            {
                // The same four optional filters, in the same order and with the same types and
                // lengths, as the synchronous version.
                GenericDbParameter[] _parameters = {
                    new GenericDbParameter("@Execution_Count", DbType.Int32, 0, ParameterDirection.Input, Execution_Count),
                    new GenericDbParameter("@ExecutionRunState_Code", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, ExecutionRunState_Code),
                    new GenericDbParameter("@ExecutionStatus_Code", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, ExecutionStatus_Code),
                    new GenericDbParameter("@ExecutionMode_Code", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, ExecutionMode_Code)
                };
                // The helper's Task is returned directly, so the method adds no await of its own.
                return this.ExecuteTableAsync<Tables.Executions_Extended>("Executions_GetExecutions", _parameters);
            }

            /// <summary>
            /// Returns a collection of ScopedExecutionLogEntries table entities.
            /// </summary>
            public IEnumerable<Tables.ScopedExecutionLogEntries> Executions_GetLogEntries(
                int? Execution_Id,
                int? Scope_Sequence,
                int? Minimum_Scope_HighestLogEntry_Level,
                YNIndicator? IncludeDebug_Indicator
            )
            {
                // Minimum_Scope_HighestLogEntry_Level is an Int32 passed as given.
                // IncludeDebug_Indicator has no default, unlike the indicator on completion, so
                // each caller must pass it explicitly, even as null. ?.ToString() then sends
                // either null or the enum member's name as one fixed ANSI character.
                GenericDbParameter[] _parameters = {
                    new GenericDbParameter("@Execution_Id", DbType.Int32, 0, ParameterDirection.Input, Execution_Id),
                    new GenericDbParameter("@Scope_Sequence", DbType.Int32, 0, ParameterDirection.Input, Scope_Sequence),
                    new GenericDbParameter("@Minimum_Scope_HighestLogEntry_Level", DbType.Int32, 0, ParameterDirection.Input, Minimum_Scope_HighestLogEntry_Level),
                    new GenericDbParameter("@IncludeDebug_Indicator", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, IncludeDebug_Indicator?.ToString())
                };
                // Each row the procedure yields is returned as a ScopedExecutionLogEntries entity,
                // with no further filtering in this method.
                return EnumerateTable<Tables.ScopedExecutionLogEntries>("Executions_GetLogEntries", _parameters);
            }
        }
    }
}
