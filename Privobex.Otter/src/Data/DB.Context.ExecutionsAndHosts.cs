/*
 * Wraps stored procedures for executions, hosts, the infrastructure snapshot and jobs as typed
 * methods on the context. Most of them come in a synchronous and an asynchronous form that build
 * the same parameter list. Procedures that hand back an id declare it as an InputOutput parameter.
 * The synchronous form reads that parameter after the call, and the asynchronous form passes its
 * index to ExecuteScalarAsync. Row sets come back through EnumerateTable or ExecuteTableAsync, and
 * the infrastructure call reads six result sets in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Privobex.Data;

namespace Privobex.Otter.Data
{
    public static partial class DB
    {
        public sealed partial class Context : OtterDatabaseContext
        {
            public Task<IList<Tables.ScopedExecutionLogEntries>> Executions_GetLogEntriesAsync(Int32? Execution_Id,Int32? Scope_Sequence,Int32? Minimum_Scope_HighestLogEntry_Level,Privobex.Data.YNIndicator? IncludeDebug_Indicator)
            {
                // All four filters are sent as given. The debug flag becomes its ToString text in
                // a one-character fixed ANSI parameter, and a null flag stays null instead of
                // taking either value.
                return this.ExecuteTableAsync<Tables.ScopedExecutionLogEntries>("Executions_GetLogEntries",new GenericDbParameter("@Execution_Id",DbType.Int32,0,ParameterDirection.Input,Execution_Id),new GenericDbParameter("@Scope_Sequence",DbType.Int32,0,ParameterDirection.Input,Scope_Sequence),new GenericDbParameter("@Minimum_Scope_HighestLogEntry_Level",DbType.Int32,0,ParameterDirection.Input,Minimum_Scope_HighestLogEntry_Level),new GenericDbParameter("@IncludeDebug_Indicator",DbType.AnsiStringFixedLength,1,ParameterDirection.Input,IncludeDebug_Indicator!=null?IncludeDebug_Indicator.ToString():null));
            }

            public IEnumerable<Tables.ScopedExecutionLogEntries> Executions_GetPartialExecutionLog(Int32? Execution_Id,Int32? Minimum_LogEntry_Sequence,Privobex.Data.YNIndicator? IncludeDebug_Indicator)
            {
                // Calls the same procedure as the asynchronous overload below, but returns what
                // EnumerateTable yields as an IEnumerable rather than the IList that
                // ExecuteTableAsync produces.
                return this.EnumerateTable<Tables.ScopedExecutionLogEntries>("Executions_GetPartialExecutionLog",new GenericDbParameter("@Execution_Id",DbType.Int32,0,ParameterDirection.Input,Execution_Id),new GenericDbParameter("@Minimum_LogEntry_Sequence",DbType.Int32,0,ParameterDirection.Input,Minimum_LogEntry_Sequence),new GenericDbParameter("@IncludeDebug_Indicator",DbType.AnsiStringFixedLength,1,ParameterDirection.Input,IncludeDebug_Indicator!=null?IncludeDebug_Indicator.ToString():null));
            }

            public Task<IList<Tables.ScopedExecutionLogEntries>> Executions_GetPartialExecutionLogAsync(Int32? Execution_Id,Int32? Minimum_LogEntry_Sequence,Privobex.Data.YNIndicator? IncludeDebug_Indicator)
            {
                return this.ExecuteTableAsync<Tables.ScopedExecutionLogEntries>("Executions_GetPartialExecutionLog",new GenericDbParameter("@Execution_Id",DbType.Int32,0,ParameterDirection.Input,Execution_Id),new GenericDbParameter("@Minimum_LogEntry_Sequence",DbType.Int32,0,ParameterDirection.Input,Minimum_LogEntry_Sequence),new GenericDbParameter("@IncludeDebug_Indicator",DbType.AnsiStringFixedLength,1,ParameterDirection.Input,IncludeDebug_Indicator!=null?IncludeDebug_Indicator.ToString():null));
            }

            public void Executions_ServiceStartCleanup()
            {
                // The procedure takes no parameters and no result is read back.
                this.ExecuteNonQuery("Executions_ServiceStartCleanup");
            }

            public Task Executions_ServiceStartCleanupAsync()
            {
                return this.ExecuteNonQueryAsync("Executions_ServiceStartCleanup");
            }

            public Int32? Executions_StartExecution(DateTime? Start_Date,String ExecutionMode_Code,Privobex.Data.YNIndicator? Simulation_Indicator,Int32? Job_Id=null,Int32? Server_Id=null,String ManualExecutionType_Name=null,String ManualExecution_Configuration=null,Int32? Execution_Id=null)
            {
                // Eight parameters are built, with @Execution_Id last and marked InputOutput, so
                // the caller's value (null by default) goes in and whatever the procedure leaves
                // there comes back. ExecutionMode_Code travels as one fixed ANSI character and
                // ManualExecution_Configuration as Xml.
                GenericDbParameter[] parameters=new GenericDbParameter[]{new GenericDbParameter("@Start_Date",DbType.DateTime,0,ParameterDirection.Input,Start_Date),new GenericDbParameter("@ExecutionMode_Code",DbType.AnsiStringFixedLength,1,ParameterDirection.Input,ExecutionMode_Code),new GenericDbParameter("@Simulation_Indicator",DbType.AnsiStringFixedLength,1,ParameterDirection.Input,Simulation_Indicator!=null?Simulation_Indicator.ToString():null),new GenericDbParameter("@Job_Id",DbType.Int32,0,ParameterDirection.Input,Job_Id),new GenericDbParameter("@Server_Id",DbType.Int32,0,ParameterDirection.Input,Server_Id),new GenericDbParameter("@ManualExecutionType_Name",DbType.AnsiString,50,ParameterDirection.Input,ManualExecutionType_Name),new GenericDbParameter("@ManualExecution_Configuration",DbType.Xml,0,ParameterDirection.Input,ManualExecution_Configuration),new GenericDbParameter("@Execution_Id",DbType.Int32,0,ParameterDirection.InputOutput,Execution_Id)};
                this.ExecuteNonQuery("Executions_StartExecution",parameters);
                // Index 7 is @Execution_Id. DBNull there maps to null, and any other value is
                // unboxed straight to Int32?, so the procedure must store an int there or the cast
                // throws InvalidCastException.
                return Convert.IsDBNull(parameters[7].Value)?(Int32?)null:(Int32?)parameters[7].Value;
            }

            public Task<Int32?> Executions_StartExecutionAsync(DateTime? Start_Date,String ExecutionMode_Code,Privobex.Data.YNIndicator? Simulation_Indicator,Int32? Job_Id=null,Int32? Server_Id=null,String ManualExecutionType_Name=null,String ManualExecution_Configuration=null,Int32? Execution_Id=null)
            {
                GenericDbParameter[] parameters=new GenericDbParameter[]{new GenericDbParameter("@Start_Date",DbType.DateTime,0,ParameterDirection.Input,Start_Date),new GenericDbParameter("@ExecutionMode_Code",DbType.AnsiStringFixedLength,1,ParameterDirection.Input,ExecutionMode_Code),new GenericDbParameter("@Simulation_Indicator",DbType.AnsiStringFixedLength,1,ParameterDirection.Input,Simulation_Indicator!=null?Simulation_Indicator.ToString():null),new GenericDbParameter("@Job_Id",DbType.Int32,0,ParameterDirection.Input,Job_Id),new GenericDbParameter("@Server_Id",DbType.Int32,0,ParameterDirection.Input,Server_Id),new GenericDbParameter("@ManualExecutionType_Name",DbType.AnsiString,50,ParameterDirection.Input,ManualExecutionType_Name),new GenericDbParameter("@ManualExecution_Configuration",DbType.Xml,0,ParameterDirection.Input,ManualExecution_Configuration),new GenericDbParameter("@Execution_Id",DbType.Int32,0,ParameterDirection.InputOutput,Execution_Id)};
                // Passes the same index 7 so that the asynchronous path reports the same output
                // parameter. Inserting a parameter ahead of @Execution_Id means changing 7 here
                // and in the synchronous form.
                return this.ExecuteScalarAsync<Int32?>("Executions_StartExecution",parameters,7);
            }

            public void Executions_UpdateJobState(Int32? Job_Id,String JobState_Code,DateTime? LastRun_Date=null)
            {
                // LastRun_Date defaults to null, so a caller that changes only the state can leave
                // it off.
                this.ExecuteNonQuery("Executions_UpdateJobState",new GenericDbParameter("@Job_Id",DbType.Int32,0,ParameterDirection.Input,Job_Id),new GenericDbParameter("@JobState_Code",DbType.AnsiStringFixedLength,1,ParameterDirection.Input,JobState_Code),new GenericDbParameter("@LastRun_Date",DbType.DateTime,0,ParameterDirection.Input,LastRun_Date));
            }

            public Task Executions_UpdateJobStateAsync(Int32? Job_Id,String JobState_Code,DateTime? LastRun_Date=null)
            {
                return this.ExecuteNonQueryAsync("Executions_UpdateJobState",new GenericDbParameter("@Job_Id",DbType.Int32,0,ParameterDirection.Input,Job_Id),new GenericDbParameter("@JobState_Code",DbType.AnsiStringFixedLength,1,ParameterDirection.Input,JobState_Code),new GenericDbParameter("@LastRun_Date",DbType.DateTime,0,ParameterDirection.Input,LastRun_Date));
            }

            public Int32? Hosts_CreateOrUpdateHost(String Host_Name,String Host_Configuration,Int32? Host_Id=null)
            {
                // @Host_Id is the third parameter and InputOutput, so it sits at index 2: null by
                // default, and whatever the procedure stores there comes back. Host_Name travels
                // as Unicode text (DbType.String) of size 50, and the configuration travels as
                // Xml.
                GenericDbParameter[] parameters=new GenericDbParameter[]{new GenericDbParameter("@Host_Name",DbType.String,50,ParameterDirection.Input,Host_Name),new GenericDbParameter("@Host_Configuration",DbType.Xml,0,ParameterDirection.Input,Host_Configuration),new GenericDbParameter("@Host_Id",DbType.Int32,0,ParameterDirection.InputOutput,Host_Id)};
                this.ExecuteNonQuery("Hosts_CreateOrUpdateHost",parameters);
                // Same mapping as for executions: DBNull at index 2 gives null, and an int gives
                // its value.
                return Convert.IsDBNull(parameters[2].Value)?(Int32?)null:(Int32?)parameters[2].Value;
            }

            public Task<Int32?> Hosts_CreateOrUpdateHostAsync(String Host_Name,String Host_Configuration,Int32? Host_Id=null)
            {
                GenericDbParameter[] parameters=new GenericDbParameter[]{new GenericDbParameter("@Host_Name",DbType.String,50,ParameterDirection.Input,Host_Name),new GenericDbParameter("@Host_Configuration",DbType.Xml,0,ParameterDirection.Input,Host_Configuration),new GenericDbParameter("@Host_Id",DbType.Int32,0,ParameterDirection.InputOutput,Host_Id)};
                return this.ExecuteScalarAsync<Int32?>("Hosts_CreateOrUpdateHost",parameters,2);
            }

            public void Hosts_DeleteHost(Int32? Host_Id)
            {
                // A null Host_Id is not checked here and reaches the procedure as a null input.
                this.ExecuteNonQuery("Hosts_DeleteHost",new GenericDbParameter("@Host_Id",DbType.Int32,0,ParameterDirection.Input,Host_Id));
            }

            public Task Hosts_DeleteHostAsync(Int32? Host_Id)
            {
                return this.ExecuteNonQueryAsync("Hosts_DeleteHost",new GenericDbParameter("@Host_Id",DbType.Int32,0,ParameterDirection.Input,Host_Id));
            }

            public Tables.Hosts Hosts_GetHost(Int32? Host_Id)
            {
                // Takes the first row of the result, so an id with no row yields null, and any
                // further rows are ignored.
                return this.EnumerateTable<Tables.Hosts>("Hosts_GetHost",new GenericDbParameter("@Host_Id",DbType.Int32,0,ParameterDirection.Input,Host_Id)).FirstOrDefault();
            }

            public async Task<Tables.Hosts> Hosts_GetHostAsync(Int32? Host_Id)
            {
                // The whole list is awaited before FirstOrDefault picks from it, and an empty list
                // gives null, as in the synchronous form.
                return (await this.ExecuteTableAsync<Tables.Hosts>("Hosts_GetHost",new GenericDbParameter("@Host_Id",DbType.Int32,0,ParameterDirection.Input,Host_Id)).ConfigureAwait(false)).FirstOrDefault();
            }

            public IEnumerable<Tables.Hosts> Hosts_GetHosts()
            {
                // No parameters are passed, so the procedure alone decides which hosts come back.
                return this.EnumerateTable<Tables.Hosts>("Hosts_GetHosts");
            }

            public Task<IList<Tables.Hosts>> Hosts_GetHostsAsync()
            {
                return this.ExecuteTableAsync<Tables.Hosts>("Hosts_GetHosts");
            }

            public Outputs.Infrastructure_GetInfrastructure Infrastructure_GetInfrastructure()
            {
                Outputs.Infrastructure_GetInfrastructure result=new Outputs.Infrastructure_GetInfrastructure();
                // The using block disposes results on return and also when one of the six reads
                // throws.
                using (var results=this.Execute("Infrastructure_GetInfrastructure"))
                {
                    // The sets must be read in the order the procedure emits them: servers,
                    // environments, server roles, environment memberships, role memberships, then
                    // variables. ToList drains each set before NextResult, because rows left
                    // unread are skipped once the reader moves on.
                    result.Servers_Extended=StrongDataReader.Read<Tables.Servers_Extended>(results).ToList();results.Reader.NextResult();
                    result.Environments_Extended=StrongDataReader.Read<Tables.Environments_Extended>(results).ToList();results.Reader.NextResult();
                    result.ServerRoles_Extended=StrongDataReader.Read<Tables.ServerRoles_Extended>(results).ToList();results.Reader.NextResult();
                    result.EnvironmentServers=StrongDataReader.Read<Tables.EnvironmentServers>(results).ToList();results.Reader.NextResult();
                    result.ServerRoleServers=StrongDataReader.Read<Tables.ServerRoleServers>(results).ToList();results.Reader.NextResult();
                    // The NextResult after the sixth set moves past the last one, and its return
                    // value is not checked.
                    result.Variables=StrongDataReader.Read<Tables.Variables>(results).ToList();results.Reader.NextResult();
                    return result;
                }
            }

            public async Task<Outputs.Infrastructure_GetInfrastructure> Infrastructure_GetInfrastructureAsync()
            {
                Outputs.Infrastructure_GetInfrastructure result=new Outputs.Infrastructure_GetInfrastructure();
                using (var results=await this.ExecuteAsync("Infrastructure_GetInfrastructure").ConfigureAwait(false))
                {
                    // Awaits each set's full read before NextResultAsync, keeping the same six-set
                    // order and layout as the synchronous reader.
                    result.Servers_Extended=await StrongDataReader.ReadAllAsync<Tables.Servers_Extended>(results).ConfigureAwait(false);
                    await results.Reader.NextResultAsync().ConfigureAwait(false);
                    result.Environments_Extended=await StrongDataReader.ReadAllAsync<Tables.Environments_Extended>(results).ConfigureAwait(false);
                    await results.Reader.NextResultAsync().ConfigureAwait(false);
                    result.ServerRoles_Extended=await StrongDataReader.ReadAllAsync<Tables.ServerRoles_Extended>(results).ConfigureAwait(false);
                    await results.Reader.NextResultAsync().ConfigureAwait(false);
                    result.EnvironmentServers=await StrongDataReader.ReadAllAsync<Tables.EnvironmentServers>(results).ConfigureAwait(false);
                    await results.Reader.NextResultAsync().ConfigureAwait(false);
                    result.ServerRoleServers=await StrongDataReader.ReadAllAsync<Tables.ServerRoleServers>(results).ConfigureAwait(false);
                    await results.Reader.NextResultAsync().ConfigureAwait(false);
                    result.Variables=await StrongDataReader.ReadAllAsync<Tables.Variables>(results).ConfigureAwait(false);
                    await results.Reader.NextResultAsync().ConfigureAwait(false);
                    return result;                    
                }
            }

            public Int32? Jobs_CreateJob(String JobType_Code,String Plan_Name,Int32? Raft_Id,Int32? Schedule_Id,String Job_Name,String JobTarget_Code,DateTime? Start_Date,Privobex.Data.YNIndicator? Simulation_Indicator,String ServerIds_Csv,String ServerRoleIds_Csv,String EnvironmentIds_Csv,Int32? TriggeredByTemplate_Id=null,Int32? Job_Id=null)
            {
                // Thirteen parameters are built, with @Job_Id last and marked InputOutput at index
                // 12. TriggeredByTemplate_Id and Job_Id are optional and default to null.
                // Plan_Name and Job_Name travel as Unicode text of size 50, while the three Csv
                // strings travel as ANSI text with size -1 instead of a fixed width.
                GenericDbParameter[] parameters=new GenericDbParameter[]{new GenericDbParameter("@JobType_Code",DbType.AnsiStringFixedLength,1,ParameterDirection.Input,JobType_Code),new GenericDbParameter("@Plan_Name",DbType.String,50,ParameterDirection.Input,Plan_Name),new GenericDbParameter("@Raft_Id",DbType.Int32,0,ParameterDirection.Input,Raft_Id),new GenericDbParameter("@Schedule_Id",DbType.Int32,0,ParameterDirection.Input,Schedule_Id),new GenericDbParameter("@Job_Name",DbType.String,50,ParameterDirection.Input,Job_Name),new GenericDbParameter("@JobTarget_Code",DbType.AnsiStringFixedLength,1,ParameterDirection.Input,JobTarget_Code),new GenericDbParameter("@Start_Date",DbType.DateTime,0,ParameterDirection.Input,Start_Date),new GenericDbParameter("@Simulation_Indicator",DbType.AnsiStringFixedLength,1,ParameterDirection.Input,Simulation_Indicator!=null?Simulation_Indicator.ToString():null),new GenericDbParameter("@ServerIds_Csv",DbType.AnsiString,-1,ParameterDirection.Input,ServerIds_Csv),new GenericDbParameter("@ServerRoleIds_Csv",DbType.AnsiString,-1,ParameterDirection.Input,ServerRoleIds_Csv),new GenericDbParameter("@EnvironmentIds_Csv",DbType.AnsiString,-1,ParameterDirection.Input,EnvironmentIds_Csv),new GenericDbParameter("@TriggeredByTemplate_Id",DbType.Int32,0,ParameterDirection.Input,TriggeredByTemplate_Id),new GenericDbParameter("@Job_Id",DbType.Int32,0,ParameterDirection.InputOutput,Job_Id)};
                this.ExecuteNonQuery("Jobs_CreateJob",parameters);
                // DBNull at index 12 gives null, and an int gives its value, as in the other
                // id-returning methods.
                return Convert.IsDBNull(parameters[12].Value)?(Int32?)null:(Int32?)parameters[12].Value;
            }

            public Task<Int32?> Jobs_CreateJobAsync(String JobType_Code,String Plan_Name,Int32? Raft_Id,Int32? Schedule_Id,String Job_Name,String JobTarget_Code,DateTime? Start_Date,Privobex.Data.YNIndicator? Simulation_Indicator,String ServerIds_Csv,String ServerRoleIds_Csv,String EnvironmentIds_Csv,Int32? TriggeredByTemplate_Id=null,Int32? Job_Id=null)
            {
                GenericDbParameter[] parameters=new GenericDbParameter[]{new GenericDbParameter("@JobType_Code",DbType.AnsiStringFixedLength,1,ParameterDirection.Input,JobType_Code),new GenericDbParameter("@Plan_Name",DbType.String,50,ParameterDirection.Input,Plan_Name),new GenericDbParameter("@Raft_Id",DbType.Int32,0,ParameterDirection.Input,Raft_Id),new GenericDbParameter("@Schedule_Id",DbType.Int32,0,ParameterDirection.Input,Schedule_Id),new GenericDbParameter("@Job_Name",DbType.String,50,ParameterDirection.Input,Job_Name),new GenericDbParameter("@JobTarget_Code",DbType.AnsiStringFixedLength,1,ParameterDirection.Input,JobTarget_Code),new GenericDbParameter("@Start_Date",DbType.DateTime,0,ParameterDirection.Input,Start_Date),new GenericDbParameter("@Simulation_Indicator",DbType.AnsiStringFixedLength,1,ParameterDirection.Input,Simulation_Indicator!=null?Simulation_Indicator.ToString():null),new GenericDbParameter("@ServerIds_Csv",DbType.AnsiString,-1,ParameterDirection.Input,ServerIds_Csv),new GenericDbParameter("@ServerRoleIds_Csv",DbType.AnsiString,-1,ParameterDirection.Input,ServerRoleIds_Csv),new GenericDbParameter("@EnvironmentIds_Csv",DbType.AnsiString,-1,ParameterDirection.Input,EnvironmentIds_Csv),new GenericDbParameter("@TriggeredByTemplate_Id",DbType.Int32,0,ParameterDirection.Input,TriggeredByTemplate_Id),new GenericDbParameter("@Job_Id",DbType.Int32,0,ParameterDirection.InputOutput,Job_Id)};
                // Index 12 must keep pointing at @Job_Id, so reordering the array above means
                // updating it here and in the synchronous form.
                return this.ExecuteScalarAsync<Int32?>("Jobs_CreateJob",parameters,12);
            }

            public void Jobs_DeleteJob(Int32? Job_Id)
            {
                // Deletes by id only, and a null Job_Id is passed on as a null input rather than
                // rejected here.
                this.ExecuteNonQuery("Jobs_DeleteJob",new GenericDbParameter("@Job_Id",DbType.Int32,0,ParameterDirection.Input,Job_Id));
            }

            public Task Jobs_DeleteJobAsync(Int32? Job_Id)
            {
                return this.ExecuteNonQueryAsync("Jobs_DeleteJob",new GenericDbParameter("@Job_Id",DbType.Int32,0,ParameterDirection.Input,Job_Id));
            }
        }
    }
}
