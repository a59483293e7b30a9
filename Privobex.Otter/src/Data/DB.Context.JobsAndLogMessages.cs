/*
 * Wraps stored procedures for jobs, job templates, log messages and rafts as methods on the
 * partial Context class. Each method builds a GenericDbParameter array whose names, types and
 * sizes line up with the procedure's parameters, then hands it and the procedure name to an
 * inherited helper (Execute, EnumerateTable, ExecuteTableAsync, ExecuteNonQuery,
 * ExecuteNonQueryAsync or ExecuteScalarAsync). Most operations come as a synchronous and an
 * asynchronous pair that send the same parameters to the same procedure. Create-or-update methods
 * send the id as an InputOutput parameter and return whatever value the procedure leaves in it, so
 * passing null or an existing id goes through the same call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Threading.Tasks;
using Privobex.Data;
using Privobex.Diagnostics;
using Privobex.Otter;
using Privobex.Otter.Data;
using Tables = Privobex.Otter.Data.Tables;
using Outputs = Privobex.Otter.Data.DB.Outputs;

namespace Privobex.Otter.Data
{
    /// <summary>
    /// <para>DB is a facade class that forms the data access layer.</para>
    /// </summary>
    public static partial class DB
    {
        public sealed partial class Context : OtterDatabaseContext
        {
            /// <summary>
            /// Reads four result sets from one call into a single Outputs.Jobs_GetJob object: jobs,
            /// then servers, then server roles, then environments.
            /// </summary>
            public Outputs.Jobs_GetJob Jobs_GetJob(int? Job_Id)
            {
                // Constructor arguments are name, DbType, size, direction and value; fixed-size
                // types such as Int32 take size 0.
                var ___params = new GenericDbParameter[] 
                {
                    new GenericDbParameter("@Job_Id", DbType.Int32, 0, ParameterDirection.Input, Job_Id)
                };
                // The outputs object is created before the call, so each of its lists is assigned
                // only as its result set is read.
                Outputs.Jobs_GetJob ___outputs = new Outputs.Jobs_GetJob();

                // The using block disposes the result and the reader inside it once the four sets
                // have been read; the lists already hold their rows by then, so returning them
                // afterwards is fine.
                using (IDbDataResult reader = Execute("Jobs_GetJob", ___params))
                {
                    // ToList pulls every row of this set into memory before NextResult moves the
                    // reader on, so the list never depends on the reader's later position.
                    ___outputs.Jobs_Extended = reader.Read<Tables.Jobs_Extended>().ToList();
                    // The reads must follow the order in which the procedure emits its result
                    // sets; swapping two reads would map rows onto the wrong table type.
                    reader.Reader.NextResult();
                    ___outputs.Servers_Extended = reader.Read<Tables.Servers_Extended>().ToList();
                    reader.Reader.NextResult();
                    ___outputs.ServerRoles_Extended = reader.Read<Tables.ServerRoles_Extended>().ToList();
                    reader.Reader.NextResult();
                    ___outputs.Environments_Extended = reader.Read<Tables.Environments_Extended>().ToList();
                    reader.Reader.NextResult();
                }
                return ___outputs;
            }
            /// <summary>
            /// Same four-set read as Jobs_GetJob, with every step awaited.
            /// </summary>
            public async Task<Outputs.Jobs_GetJob> Jobs_GetJobAsync(int? Job_Id)
            {
                var ___params = new GenericDbParameter[] 
                {
                    new GenericDbParameter("@Job_Id", DbType.Int32, 0, ParameterDirection.Input, Job_Id)
                };
                Outputs.Jobs_GetJob ___outputs = new Outputs.Jobs_GetJob();

                // ConfigureAwait(false) lets each continuation run without the captured
                // synchronization context, so a caller that blocks on this task does not deadlock
                // on that context.
                using(IDbDataResult reader = await ExecuteAsync("Jobs_GetJob", ___params).ConfigureAwait(false))
                {
                    // ReadAllAsync returns the whole set as a list before NextResultAsync
                    // advances, matching the ToList step in the synchronous form.
                    ___outputs.Jobs_Extended = await reader.ReadAllAsync<Tables.Jobs_Extended>().ConfigureAwait(false);
                    await reader.Reader.NextResultAsync().ConfigureAwait(false);
                    ___outputs.Servers_Extended = await reader.ReadAllAsync<Tables.Servers_Extended>().ConfigureAwait(false);
                    await reader.Reader.NextResultAsync().ConfigureAwait(false);
                    ___outputs.ServerRoles_Extended = await reader.ReadAllAsync<Tables.ServerRoles_Extended>().ConfigureAwait(false);
                    await reader.Reader.NextResultAsync().ConfigureAwait(false);
                    ___outputs.Environments_Extended = await reader.ReadAllAsync<Tables.Environments_Extended>().ConfigureAwait(false);
                    await reader.Reader.NextResultAsync().ConfigureAwait(false);
                }
                return ___outputs;
            }

            /// <summary>
            /// All three filters default to null. Status is passed as a one-character fixed-length
            /// ANSI code, and the count is passed as an Int32.
            /// </summary>
            public IEnumerable<Tables.Executions_Extended> Jobs_GetJobHistory(int? Execution_Count = null, int? Server_Id = null, string ExecutionStatus_Code = null)
            {
                var ___params = new GenericDbParameter[] 
                {
                    new GenericDbParameter("@Execution_Count", DbType.Int32, 0, ParameterDirection.Input, Execution_Count),
                    new GenericDbParameter("@Server_Id", DbType.Int32, 0, ParameterDirection.Input, Server_Id),
                    new GenericDbParameter("@ExecutionStatus_Code", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, ExecutionStatus_Code)
                };
                // Returns the IEnumerable from EnumerateTable directly; unlike the async form it
                // is not declared as a list, so callers that need indexing or counts should
                // materialize it.
                return EnumerateTable<Tables.Executions_Extended>("Jobs_GetJobHistory", ___params);
            }
            /// <summary>
            /// Async twin of Jobs_GetJobHistory; ExecuteTableAsync yields an IList of the rows.
            /// </summary>
            public Task<IList<Tables.Executions_Extended>> Jobs_GetJobHistoryAsync(int? Execution_Count = null, int? Server_Id = null, string ExecutionStatus_Code = null)
            {
                var ___params = new GenericDbParameter[] 
                {
                    new GenericDbParameter("@Execution_Count", DbType.Int32, 0, ParameterDirection.Input, Execution_Count),
                    new GenericDbParameter("@Server_Id", DbType.Int32, 0, ParameterDirection.Input, Server_Id),
                    new GenericDbParameter("@ExecutionStatus_Code", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, ExecutionStatus_Code)
                };
                return ExecuteTableAsync<Tables.Executions_Extended>("Jobs_GetJobHistory", ___params);
            }

            /// <summary>
            /// Both filters are single-character fixed-length ANSI codes and default to null.
            /// </summary>
            public IEnumerable<Tables.Jobs_Extended> Jobs_GetJobs(string JobType_Code = null, string JobState_Code = null)
            {
                var ___params = new GenericDbParameter[] 
                {
                    new GenericDbParameter("@JobType_Code", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, JobType_Code),
                    new GenericDbParameter("@JobState_Code", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, JobState_Code)
                };
                return EnumerateTable<Tables.Jobs_Extended>("Jobs_GetJobs", ___params);
            }
            public Task<IList<Tables.Jobs_Extended>> Jobs_GetJobsAsync(string JobType_Code = null, string JobState_Code = null)
            {
                var ___params = new GenericDbParameter[] 
                {
                    new GenericDbParameter("@JobType_Code", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, JobType_Code),
                    new GenericDbParameter("@JobState_Code", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, JobState_Code)
                };
                return ExecuteTableAsync<Tables.Jobs_Extended>("Jobs_GetJobs", ___params);
            }

            /// <summary>
            /// Sends one job id and returns the Servers_Extended rows the procedure produces for
            /// it.
            /// </summary>
            public IEnumerable<Tables.Servers_Extended> Jobs_GetServersForExecution(int? Job_Id)
            {
                var ___params = new GenericDbParameter[] 
                {
                    new GenericDbParameter("@Job_Id", DbType.Int32, 0, ParameterDirection.Input, Job_Id)
                };
                return EnumerateTable<Tables.Servers_Extended>("Jobs_GetServersForExecution", ___params);
            }
            /// <summary>
            /// Async twin of Jobs_GetServersForExecution with the same single parameter.
            /// </summary>
            public Task<IList<Tables.Servers_Extended>> Jobs_GetServersForExecutionAsync(int? Job_Id)
            {
                var ___params = new GenericDbParameter[] 
                {
                    new GenericDbParameter("@Job_Id", DbType.Int32, 0, ParameterDirection.Input, Job_Id)
                };
                return ExecuteTableAsync<Tables.Servers_Extended>("Jobs_GetServersForExecution", ___params);
            }

            /// <summary>
            /// Every field except Job_Id defaults to null. Names are Unicode strings of size 50,
            /// and the date is sent as DbType.DateTime.
            /// </summary>
            public void Jobs_UpdateRecurringJob(int? Job_Id, string Plan_Name = null, int? Raft_Id = null, int? Schedule_Id = null, string Job_Name = null, DateTime? LastRun_Date = null, YNIndicator? SetDisabled_Indicator = null)
            {
                // SetDisabled_Indicator is turned into its string form only when it has a value; a
                // null indicator stays null instead of becoming an empty string.
                var ___params = new GenericDbParameter[] 
                {
                    new GenericDbParameter("@Job_Id", DbType.Int32, 0, ParameterDirection.Input, Job_Id),
                    new GenericDbParameter("@Plan_Name", DbType.String, 50, ParameterDirection.Input, Plan_Name),
                    new GenericDbParameter("@Raft_Id", DbType.Int32, 0, ParameterDirection.Input, Raft_Id),
                    new GenericDbParameter("@Schedule_Id", DbType.Int32, 0, ParameterDirection.Input, Schedule_Id),
                    new GenericDbParameter("@Job_Name", DbType.String, 50, ParameterDirection.Input, Job_Name),
                    new GenericDbParameter("@LastRun_Date", DbType.DateTime, 0, ParameterDirection.Input, LastRun_Date),
                    new GenericDbParameter("@SetDisabled_Indicator", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, SetDisabled_Indicator == null ? null : SetDisabled_Indicator.ToString())
                };
                // Produces no result; any output comes only through exceptions raised by
                // ExecuteNonQuery.
                ExecuteNonQuery("Jobs_UpdateRecurringJob", ___params);
            }
            /// <summary>
            /// Async twin of Jobs_UpdateRecurringJob; the returned task completes when
            /// ExecuteNonQueryAsync does.
            /// </summary>
            public Task Jobs_UpdateRecurringJobAsync(int? Job_Id, string Plan_Name = null, int? Raft_Id = null, int? Schedule_Id = null, string Job_Name = null, DateTime? LastRun_Date = null, YNIndicator? SetDisabled_Indicator = null)
            {
                var ___params = new GenericDbParameter[] 
                {
                    new GenericDbParameter("@Job_Id", DbType.Int32, 0, ParameterDirection.Input, Job_Id),
                    new GenericDbParameter("@Plan_Name", DbType.String, 50, ParameterDirection.Input, Plan_Name),
                    new GenericDbParameter("@Raft_Id", DbType.Int32, 0, ParameterDirection.Input, Raft_Id),
                    new GenericDbParameter("@Schedule_Id", DbType.Int32, 0, ParameterDirection.Input, Schedule_Id),
                    new GenericDbParameter("@Job_Name", DbType.String, 50, ParameterDirection.Input, Job_Name),
                    new GenericDbParameter("@LastRun_Date", DbType.DateTime, 0, ParameterDirection.Input, LastRun_Date),
                    new GenericDbParameter("@SetDisabled_Indicator", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, SetDisabled_Indicator == null ? null : SetDisabled_Indicator.ToString())
                };
                return ExecuteNonQueryAsync("Jobs_UpdateRecurringJob", ___params);
            }

            /// <summary>
            /// Configuration travels as DbType.Xml with size 0, and the name is a Unicode string
            /// limited to size 100.
            /// </summary>
            public int? JobTemplates_CreateOrUpdateJobTemplate(string JobTemplate_Name, string JobTemplate_Configuration, int? JobTemplate_Id = null)
            {
                // @JobTemplate_Id sits at index 2 and is InputOutput; the return statement reads
                // that slot, so reordering this array means updating the index.
                var ___params = new GenericDbParameter[] 
                {
                    new GenericDbParameter("@JobTemplate_Name", DbType.String, 100, ParameterDirection.Input, JobTemplate_Name),
                    new GenericDbParameter("@JobTemplate_Configuration", DbType.Xml, 0, ParameterDirection.Input, JobTemplate_Configuration),
                    new GenericDbParameter("@JobTemplate_Id", DbType.Int32, 0, ParameterDirection.InputOutput, JobTemplate_Id)
                };
                // The parameter's Value is read only after ExecuteNonQuery returns, because that
                // is when the procedure's output is available in it.
                ExecuteNonQuery("JobTemplates_CreateOrUpdateJobTemplate", ___params);
                // A DBNull output maps to null, and anything else is unboxed to int?. Example:
                // passing JobTemplate_Id null while the procedure writes 7 returns 7, and passing
                // 5 while the procedure leaves it unchanged returns 5.
                return (___params[2].Value == DBNull.Value) ? (int?)null : (int?)(___params[2].Value);
            }
            /// <summary>
            /// Unlike the sync form, this hands the output index to ExecuteScalarAsync instead of
            /// reading the parameter itself.
            /// </summary>
            public Task<int?> JobTemplates_CreateOrUpdateJobTemplateAsync(string JobTemplate_Name, string JobTemplate_Configuration, int? JobTemplate_Id = null)
            {
                var ___params = new GenericDbParameter[] 
                {
                    new GenericDbParameter("@JobTemplate_Name", DbType.String, 100, ParameterDirection.Input, JobTemplate_Name),
                    new GenericDbParameter("@JobTemplate_Configuration", DbType.Xml, 0, ParameterDirection.Input, JobTemplate_Configuration),
                    new GenericDbParameter("@JobTemplate_Id", DbType.Int32, 0, ParameterDirection.InputOutput, JobTemplate_Id)
                };
                // The 2 must match the position of @JobTemplate_Id in the array above.
                return ExecuteScalarAsync<int?>("JobTemplates_CreateOrUpdateJobTemplate", ___params, 2);
            }

            /// <summary>
            /// Sends a single id to the delete procedure and returns nothing.
            /// </summary>
            public void JobTemplates_DeleteJobTemplate(int? JobTemplate_Id)
            {
                var ___params = new GenericDbParameter[] 
                {
                    new GenericDbParameter("@JobTemplate_Id", DbType.Int32, 0, ParameterDirection.Input, JobTemplate_Id)
                };
                ExecuteNonQuery("JobTemplates_DeleteJobTemplate", ___params);
            }
            public Task JobTemplates_DeleteJobTemplateAsync(int? JobTemplate_Id)
            {
                var ___params = new GenericDbParameter[] 
                {
                    new GenericDbParameter("@JobTemplate_Id", DbType.Int32, 0, ParameterDirection.Input, JobTemplate_Id)
                };
                return ExecuteNonQueryAsync("JobTemplates_DeleteJobTemplate", ___params);
            }

            /// <summary>
            /// Both filters are optional; the name filter uses the same size of 100 as the
            /// create-or-update call.
            /// </summary>
            public IEnumerable<Tables.JobTemplates> JobTemplates_GetJobTemplates(int? JobTemplate_Id = null, string JobTemplate_Name = null)
            {
                var ___params = new GenericDbParameter[] 
                {
                    new GenericDbParameter("@JobTemplate_Id", DbType.Int32, 0, ParameterDirection.Input, JobTemplate_Id),
                    new GenericDbParameter("@JobTemplate_Name", DbType.String, 100, ParameterDirection.Input, JobTemplate_Name)
                };
                return EnumerateTable<Tables.JobTemplates>("JobTemplates_GetJobTemplates", ___params);
            }
            public Task<IList<Tables.JobTemplates>> JobTemplates_GetJobTemplatesAsync(int? JobTemplate_Id = null, string JobTemplate_Name = null)
            {
                var ___params = new GenericDbParameter[] 
                {
                    new GenericDbParameter("@JobTemplate_Id", DbType.Int32, 0, ParameterDirection.Input, JobTemplate_Id),
                    new GenericDbParameter("@JobTemplate_Name", DbType.String, 100, ParameterDirection.Input, JobTemplate_Name)
                };
                return ExecuteTableAsync<Tables.JobTemplates>("JobTemplates_GetJobTemplates", ___params);
            }

            /// <summary>
            /// Only Message_Text is required. The other arguments default to null, and every one of
            /// them, including the null ones, is still sent as a parameter.
            /// </summary>
            public void LogMessages_AddMessage(string Message_Text, int? Message_Level = null, string Category_Name = null, byte[] Details_Bytes = null, YNIndicator? ShowNotification_Indicator = null, int? Job_Id = null, int? Server_Id = null, int? Environment_Id = null)
            {
                // Message_Text and Details_Bytes use size -1, which ADO.NET treats as unbounded
                // (max) length, while Category_Name is an ANSI string of size 30.
                var ___params = new GenericDbParameter[] 
                {
                    new GenericDbParameter("@Message_Text", DbType.AnsiString, -1, ParameterDirection.Input, Message_Text),
                    new GenericDbParameter("@Message_Level", DbType.Int32, 0, ParameterDirection.Input, Message_Level),
                    new GenericDbParameter("@Category_Name", DbType.AnsiString, 30, ParameterDirection.Input, Category_Name),
                    new GenericDbParameter("@Details_Bytes", DbType.Binary, -1, ParameterDirection.Input, Details_Bytes),
                    new GenericDbParameter("@ShowNotification_Indicator", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, ShowNotification_Indicator == null ? null : ShowNotification_Indicator.ToString()),
                    new GenericDbParameter("@Job_Id", DbType.Int32, 0, ParameterDirection.Input, Job_Id),
                    new GenericDbParameter("@Server_Id", DbType.Int32, 0, ParameterDirection.Input, Server_Id),
                    new GenericDbParameter("@Environment_Id", DbType.Int32, 0, ParameterDirection.Input, Environment_Id)
                };
                // Adds the message through a non-query call, so nothing comes back to the caller.
                ExecuteNonQuery("LogMessages_AddMessage", ___params);
            }
            /// <summary>
            /// Async twin of LogMessages_AddMessage with an identical parameter list.
            /// </summary>
            public Task LogMessages_AddMessageAsync(string Message_Text, int? Message_Level = null, string Category_Name = null, byte[] Details_Bytes = null, YNIndicator? ShowNotification_Indicator = null, int? Job_Id = null, int? Server_Id = null, int? Environment_Id = null)
            {
                var ___params = new GenericDbParameter[] 
                {
                    new GenericDbParameter("@Message_Text", DbType.AnsiString, -1, ParameterDirection.Input, Message_Text),
                    new GenericDbParameter("@Message_Level", DbType.Int32, 0, ParameterDirection.Input, Message_Level),
                    new GenericDbParameter("@Category_Name", DbType.AnsiString, 30, ParameterDirection.Input, Category_Name),
                    new GenericDbParameter("@Details_Bytes", DbType.Binary, -1, ParameterDirection.Input, Details_Bytes),
                    new GenericDbParameter("@ShowNotification_Indicator", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, ShowNotification_Indicator == null ? null : ShowNotification_Indicator.ToString()),
                    new GenericDbParameter("@Job_Id", DbType.Int32, 0, ParameterDirection.Input, Job_Id),
                    new GenericDbParameter("@Server_Id", DbType.Int32, 0, ParameterDirection.Input, Server_Id),
                    new GenericDbParameter("@Environment_Id", DbType.Int32, 0, ParameterDirection.Input, Environment_Id)
                };
                return ExecuteNonQueryAsync("LogMessages_AddMessage", ___params);
            }

            /// <summary>
            /// LogMessage_Id defaults to null, and that null is still passed to the procedure as a
            /// parameter.
            /// </summary>
            public void LogMessages_DeleteMessages(int? LogMessage_Id = null)
            {
                var ___params = new GenericDbParameter[] 
                {
                    new GenericDbParameter("@LogMessage_Id", DbType.Int32, 0, ParameterDirection.Input, LogMessage_Id)
                };
                ExecuteNonQuery("LogMessages_DeleteMessages", ___params);
            }
            public Task LogMessages_DeleteMessagesAsync(int? LogMessage_Id = null)
            {
                var ___params = new GenericDbParameter[] 
                {
                    new GenericDbParameter("@LogMessage_Id", DbType.Int32, 0, ParameterDirection.Input, LogMessage_Id)
                };
                return ExecuteNonQueryAsync("LogMessages_DeleteMessages", ___params);
            }

            /// <summary>
            /// Takes no arguments and returns every row the categories procedure produces.
            /// </summary>
            public IEnumerable<Tables.LogMessages_Categories> LogMessages_GetCategories()
            {
                // An empty array rather than null is passed, so the helpers always receive a
                // parameter collection.
                var ___params = new GenericDbParameter[] 
                {

                };
                return EnumerateTable<Tables.LogMessages_Categories>("LogMessages_GetCategories", ___params);
            }
            public Task<IList<Tables.LogMessages_Categories>> LogMessages_GetCategoriesAsync()
            {
                var ___params = new GenericDbParameter[] 
                {

                };
                return ExecuteTableAsync<Tables.LogMessages_Categories>("LogMessages_GetCategories", ___params);
            }

            /// <summary>
            /// Returns the first row, or null when the procedure yields none.
            /// </summary>
            public Tables.LogMessages_Extended LogMessages_GetMessage(int? LogMessage_Id)
            {
                var ___params = new GenericDbParameter[] 
                {
                    new GenericDbParameter("@LogMessage_Id", DbType.Int32, 0, ParameterDirection.Input, LogMessage_Id)
                };
                // FirstOrDefault stops after the first row and returns null when the enumeration
                // is empty.
                return EnumerateTable<Tables.LogMessages_Extended>("LogMessages_GetMessage", ___params).FirstOrDefault();
            }
            public async Task<Tables.LogMessages_Extended> LogMessages_GetMessageAsync(int? LogMessage_Id)
            {
                var ___params = new GenericDbParameter[] 
                {
                    new GenericDbParameter("@LogMessage_Id", DbType.Int32, 0, ParameterDirection.Input, LogMessage_Id)
                };
                // The whole list is awaited first, and then only its first element is kept; an
                // empty list gives null.
                return (await ExecuteTableAsync<Tables.LogMessages_Extended>("LogMessages_GetMessage", ___params).ConfigureAwait(false)).FirstOrDefault();
            }

            /// <summary>
            /// Row_Count has no default, so callers must pass it, even if only as null; the other
            /// filters default to null.
            /// </summary>
            public IEnumerable<Tables.LogMessages_Extended> LogMessages_GetMessages(int? Row_Count, int? Message_Level = null, string Category_Name = null, int? Job_Id = null, int? Server_Id = null, int? Environment_Id = null)
            {
                // The parameter types and sizes match those in LogMessages_AddMessage, so filter
                // values line up with stored values.
                var ___params = new GenericDbParameter[] 
                {
                    new GenericDbParameter("@Row_Count", DbType.Int32, 0, ParameterDirection.Input, Row_Count),
                    new GenericDbParameter("@Message_Level", DbType.Int32, 0, ParameterDirection.Input, Message_Level),
                    new GenericDbParameter("@Category_Name", DbType.AnsiString, 30, ParameterDirection.Input, Category_Name),
                    new GenericDbParameter("@Job_Id", DbType.Int32, 0, ParameterDirection.Input, Job_Id),
                    new GenericDbParameter("@Server_Id", DbType.Int32, 0, ParameterDirection.Input, Server_Id),
                    new GenericDbParameter("@Environment_Id", DbType.Int32, 0, ParameterDirection.Input, Environment_Id)
                };
                return EnumerateTable<Tables.LogMessages_Extended>("LogMessages_GetMessages", ___params);
            }
            public Task<IList<Tables.LogMessages_Extended>> LogMessages_GetMessagesAsync(int? Row_Count, int? Message_Level = null, string Category_Name = null, int? Job_Id = null, int? Server_Id = null, int? Environment_Id = null)
            {
                var ___params = new GenericDbParameter[] 
                {
                    new GenericDbParameter("@Row_Count", DbType.Int32, 0, ParameterDirection.Input, Row_Count),
                    new GenericDbParameter("@Message_Level", DbType.Int32, 0, ParameterDirection.Input, Message_Level),
                    new GenericDbParameter("@Category_Name", DbType.AnsiString, 30, ParameterDirection.Input, Category_Name),
                    new GenericDbParameter("@Job_Id", DbType.Int32, 0, ParameterDirection.Input, Job_Id),
                    new GenericDbParameter("@Server_Id", DbType.Int32, 0, ParameterDirection.Input, Server_Id),
                    new GenericDbParameter("@Environment_Id", DbType.Int32, 0, ParameterDirection.Input, Environment_Id)
                };
                return ExecuteTableAsync<Tables.LogMessages_Extended>("LogMessages_GetMessages", ___params);
            }

            /// <summary>
            /// Environment_Id and Raft_Configuration are required positional arguments, while
            /// Raft_Id defaults to null.
            /// </summary>
            public int? Rafts_CreateOrUpdateRaft(string Raft_Name, int? Environment_Id, string Raft_Configuration, int? Raft_Id = null)
            {
                // @Raft_Id is the fourth entry, index 3, and is InputOutput; the return statement
                // depends on that position.
                var ___params = new GenericDbParameter[] 
                {
                    new GenericDbParameter("@Raft_Name", DbType.String, 50, ParameterDirection.Input, Raft_Name),
                    new GenericDbParameter("@Environment_Id", DbType.Int32, 0, ParameterDirection.Input, Environment_Id),
                    new GenericDbParameter("@Raft_Configuration", DbType.Xml, 0, ParameterDirection.Input, Raft_Configuration),
                    new GenericDbParameter("@Raft_Id", DbType.Int32, 0, ParameterDirection.InputOutput, Raft_Id)
                };
                // The output in parameter 3 is available only after this call completes.
                ExecuteNonQuery("Rafts_CreateOrUpdateRaft", ___params);
                // DBNull maps to null and any other value is unboxed to int?; for example, a new
                // raft whose procedure writes 12 into @Raft_Id returns 12.
                return (___params[3].Value == DBNull.Value) ? (int?)null : (int?)(___params[3].Value);
            }
        }
    }
}
