/*
 * Exposes each database operation as a static method that builds a new DB.Context(false) and calls
 * the context method of the same name, passing the arguments in the same order and returning its
 * result. Every method that returns IList first copies the context's sequence with ToList. Methods
 * returning a single row, a byte array or an Outputs type hand the context's value back directly.
 * Each call makes its own context, so related steps such as creating a log scope, adding entries
 * to it and completing it are separate calls that nothing at this layer groups together.
 */
namespace Privobex.Otter.Data
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	public static partial class DB
	{
		/// <summary>
		/// Shared with the other part of this partial class, where the error-level Obsolete
		/// attributes on the compatibility overloads use it as their compiler message.
		/// </summary>
		private const string ShimMessage = "This overload is a shim for maintenance or minor version SDK compatibility and should not be used.";

		/// <summary>
		/// ApiKey_Id is the only optional parameter and defaults to null; the text, description and
		/// configuration strings pass through untouched.
		/// </summary>
		public static int? ApiKeys_CreateOrUpdateApiKey(
			string ApiKey_Text,
			string ApiKey_Description,
			string ApiKey_Configuration,
			int? ApiKey_Id = default
		)
		{
			return new DB.Context(false).ApiKeys_CreateOrUpdateApiKey(ApiKey_Text, ApiKey_Description, ApiKey_Configuration, ApiKey_Id);
		}

		public static void ApiKeys_DeleteApiKey(
			int? ApiKey_Id
		)
		{
			new DB.Context(false).ApiKeys_DeleteApiKey(ApiKey_Id);
		}

		/// <summary>
		/// Fetches a single access-log row by its own id, unlike ApiKeys_GetAccessLogs below, which
		/// filters by key id and count.
		/// </summary>
		public static Privobex.Otter.Data.Tables.ApiKeyAccessLogs ApiKeys_GetAccessLog(
			int? ApiKeyAccessLog_Id
		)
		{
			return new DB.Context(false).ApiKeys_GetAccessLog(ApiKeyAccessLog_Id);
		}

		/// <summary>
		/// Both arguments are required in the signature but may be null; Log_Count is passed as
		/// given, so any limit comes from the context call rather than from here.
		/// </summary>
		public static IList<Privobex.Otter.Data.Tables.ApiKeyAccessLogs> ApiKeys_GetAccessLogs(
			int? ApiKey_Id,
			int? Log_Count
		)
		{
			return new DB.Context(false).ApiKeys_GetAccessLogs(ApiKey_Id, Log_Count).ToList();
		}

		public static Privobex.Otter.Data.Tables.ApiKeys ApiKeys_GetApiKey(
			int? ApiKey_Id
		)
		{
			return new DB.Context(false).ApiKeys_GetApiKey(ApiKey_Id);
		}

		/// <summary>
		/// Looks the key up by ApiKey_Text instead of its numeric id.
		/// </summary>
		public static Privobex.Otter.Data.Tables.ApiKeys ApiKeys_GetApiKeyByName(
			string ApiKey_Text
		)
		{
			return new DB.Context(false).ApiKeys_GetApiKeyByName(ApiKey_Text);
		}

		public static IList<Privobex.Otter.Data.Tables.ApiKeys> ApiKeys_GetApiKeys()
		{
			return new DB.Context(false).ApiKeys_GetApiKeys().ToList();
		}

		/// <summary>
		/// Request and response bodies are byte arrays and the date is nullable. All eight values
		/// go to the context call unchanged, and nothing is returned.
		/// </summary>
		public static void ApiKeys_LogRequest(
			string ApiKey_Text,
			System.DateTime? Request_Date,
			string Request_Url,
			string Request_Method,
			string Request_Ip_Address,
			int? Response_StatusCode,
			byte[] Request_Body,
			byte[] Response_Body
		)
		{
			new DB.Context(false).ApiKeys_LogRequest(ApiKey_Text, Request_Date, Request_Url, Request_Method, Request_Ip_Address, Response_StatusCode, Request_Body, Response_Body);
		}

		public static IList<Privobex.Otter.Data.Tables.Configuration> Configuration_GetValues()
		{
			return new DB.Context(false).Configuration_GetValues().ToList();
		}

		/// <summary>
		/// Both key and value are plain strings, and Value_Text is neither converted nor validated
		/// before the call.
		/// </summary>
		public static void Configuration_SetValue(
			string Key_Name,
			string Value_Text
		)
		{
			new DB.Context(false).Configuration_SetValue(Key_Name, Value_Text);
		}

		/// <summary>
		/// Credential_Id is last and optional, while Environment_Id and
		/// AllowFunctionAccess_Indicator must be supplied positionally even though they are
		/// nullable.
		/// </summary>
		public static int? Credentials_CreateOrUpdateCredential(
			string Credential_Name,
			int? Environment_Id,
			string CredentialType_Name,
			string Configuration_Xml,
			Privobex.Data.YNIndicator? AllowFunctionAccess_Indicator,
			int? Credential_Id = default
		)
		{
			return new DB.Context(false).Credentials_CreateOrUpdateCredential(Credential_Name, Environment_Id, CredentialType_Name, Configuration_Xml, AllowFunctionAccess_Indicator, Credential_Id);
		}

		/// <summary>
		/// Returns a Credentials_Extended row, the same type the getters return, rather than void
		/// like most deletes in this class.
		/// </summary>
		public static Privobex.Otter.Data.Tables.Credentials_Extended Credentials_DeleteCredential(
			int? Credential_Id
		)
		{
			return new DB.Context(false).Credentials_DeleteCredential(Credential_Id);
		}

		public static Privobex.Otter.Data.Tables.Credentials_Extended Credentials_GetCredential(
			int? Credential_Id
		)
		{
			return new DB.Context(false).Credentials_GetCredential(Credential_Id);
		}

		/// <summary>
		/// Requires both the type name and the credential name, in that order, which is the reverse
		/// of their order in Credentials_CreateOrUpdateCredential.
		/// </summary>
		public static Privobex.Otter.Data.Tables.Credentials_Extended Credentials_GetCredentialByName(
			string CredentialType_Name,
			string Credential_Name
		)
		{
			return new DB.Context(false).Credentials_GetCredentialByName(CredentialType_Name, Credential_Name);
		}

		public static IList<Privobex.Otter.Data.Tables.Credentials_Extended> Credentials_GetCredentials()
		{
			return new DB.Context(false).Credentials_GetCredentials().ToList();
		}

		/// <summary>
		/// Server membership is given as one CSV string of ids, ServerIds_Csv, passed verbatim;
		/// Parent_Environment_Id is nullable but must be supplied positionally.
		/// </summary>
		public static int? Environments_CreateOrUpdateEnvironment(
			string Environment_Name,
			string ServerIds_Csv,
			int? Parent_Environment_Id,
			int? Environment_Id = default
		)
		{
			return new DB.Context(false).Environments_CreateOrUpdateEnvironment(Environment_Name, ServerIds_Csv, Parent_Environment_Id, Environment_Id);
		}

		public static void Environments_DeleteEnvironment(
			int? Environment_Id
		)
		{
			new DB.Context(false).Environments_DeleteEnvironment(Environment_Id);
		}

		public static Privobex.Otter.Data.Tables.Environments_Extended Environments_GetEnvironment(
			int? Environment_Id
		)
		{
			return new DB.Context(false).Environments_GetEnvironment(Environment_Id);
		}

		public static IList<Privobex.Otter.Data.Tables.Environments_Extended> Environments_GetEnvironments()
		{
			return new DB.Context(false).Environments_GetEnvironments().ToList();
		}

		/// <summary>
		/// All four context filters are optional, so a call with no arguments sends four nulls to
		/// the context.
		/// </summary>
		public static IList<Privobex.Otter.Data.Tables.Environments_Extended> Environments_GetEnvironmentsForContext(
			int? Server_Id = default,
			int? ServerRole_Id = default,
			int? Execution_Id = default,
			int? Job_Id = default
		)
		{
			return new DB.Context(false).Environments_GetEnvironmentsForContext(Server_Id, ServerRole_Id, Execution_Id, Job_Id).ToList();
		}

		public static IList<Privobex.Otter.Data.Tables.EnvironmentServers> EnvironmentServers_GetEnvironmentServers()
		{
			return new DB.Context(false).EnvironmentServers_GetEnvironmentServers().ToList();
		}

		/// <summary>
		/// The log text arrives as bytes, and the entry is tied to the pair of Execution_Id and
		/// Scope_Sequence.
		/// </summary>
		public static void Executions_AddLogEntry(
			int? Execution_Id,
			int? Scope_Sequence,
			int? LogEntry_Level,
			byte[] LogEntry_Text,
			System.DateTime? LogEntry_Date
		)
		{
			new DB.Context(false).Executions_AddLogEntry(Execution_Id, Scope_Sequence, LogEntry_Level, LogEntry_Text, LogEntry_Date);
		}

		/// <summary>
		/// DriftDetected_Indicator is optional and null by default, and the status code string is
		/// passed on without any check.
		/// </summary>
		public static void Executions_CompleteExecution(
			int? Execution_Id,
			System.DateTime? End_Date,
			string ExecutionStatus_Code,
			Privobex.Data.YNIndicator? DriftDetected_Indicator = default
		)
		{
			new DB.Context(false).Executions_CompleteExecution(Execution_Id, End_Date, ExecutionStatus_Code, DriftDetected_Indicator);
		}

		/// <summary>
		/// Takes the same execution and scope-sequence pair that Executions_AddLogEntry uses, plus
		/// an end date.
		/// </summary>
		public static void Executions_CompleteLogScope(
			int? Execution_Id,
			int? Scope_Sequence,
			System.DateTime? End_Date
		)
		{
			new DB.Context(false).Executions_CompleteLogScope(Execution_Id, Scope_Sequence, End_Date);
		}

		/// <summary>
		/// Scope_Name is a byte array, and Parent_Scope_Sequence links a scope to its parent. The
		/// optional trailing Scope_Sequence and the int? result share a type with the
		/// Scope_Sequence that Executions_AddLogEntry and Executions_CompleteLogScope take.
		/// </summary>
		public static int? Executions_CreateLogScope(
			int? Execution_Id,
			byte[] Scope_Name,
			int? Parent_Scope_Sequence,
			System.DateTime? Start_Date,
			int? Scope_Sequence = default
		)
		{
			return new DB.Context(false).Executions_CreateLogScope(Execution_Id, Scope_Name, Parent_Scope_Sequence, Start_Date, Scope_Sequence);
		}

		public static void Executions_DeleteExecution(
			int? Execution_Id
		)
		{
			new DB.Context(false).Executions_DeleteExecution(Execution_Id);
		}

		public static Privobex.Otter.Data.Tables.Executions_Extended Executions_GetExecution(
			int? Execution_Id
		)
		{
			return new DB.Context(false).Executions_GetExecution(Execution_Id);
		}

		public static IList<Privobex.Otter.Data.Tables.ScopedExecutionLogs> Executions_GetExecutionLogScopes(
			int? Execution_Id
		)
		{
			return new DB.Context(false).Executions_GetExecutionLogScopes(Execution_Id).ToList();
		}

		/// <summary>
		/// The count and all three code filters default to null, so a call with no arguments passes
		/// four nulls.
		/// </summary>
		public static IList<Privobex.Otter.Data.Tables.Executions_Extended> Executions_GetExecutions(
			int? Execution_Count = default,
			string ExecutionRunState_Code = null,
			string ExecutionStatus_Code = null,
			string ExecutionMode_Code = null
		)
		{
			return new DB.Context(false).Executions_GetExecutions(Execution_Count, ExecutionRunState_Code, ExecutionStatus_Code, ExecutionMode_Code).ToList();
		}

		/// <summary>
		/// Filters by scope and by a minimum highest-entry level for that scope, with debug entries
		/// governed by IncludeDebug_Indicator; every argument must be supplied positionally.
		/// </summary>
		public static IList<Privobex.Otter.Data.Tables.ScopedExecutionLogEntries> Executions_GetLogEntries(
			int? Execution_Id,
			int? Scope_Sequence,
			int? Minimum_Scope_HighestLogEntry_Level,
			Privobex.Data.YNIndicator? IncludeDebug_Indicator
		)
		{
			return new DB.Context(false).Executions_GetLogEntries(Execution_Id, Scope_Sequence, Minimum_Scope_HighestLogEntry_Level, IncludeDebug_Indicator).ToList();
		}

		/// <summary>
		/// Differs from Executions_GetLogEntries by filtering on Minimum_LogEntry_Sequence instead
		/// of scope and level.
		/// </summary>
		public static IList<Privobex.Otter.Data.Tables.ScopedExecutionLogEntries> Executions_GetPartialExecutionLog(
			int? Execution_Id,
			int? Minimum_LogEntry_Sequence,
			Privobex.Data.YNIndicator? IncludeDebug_Indicator
		)
		{
			return new DB.Context(false).Executions_GetPartialExecutionLog(Execution_Id, Minimum_LogEntry_Sequence, IncludeDebug_Indicator).ToList();
		}

		/// <summary>
		/// Takes no arguments and returns nothing; all of its work happens inside the context call.
		/// </summary>
		public static void Executions_ServiceStartCleanup()
		{
			new DB.Context(false).Executions_ServiceStartCleanup();
		}

		/// <summary>
		/// Start date, mode and simulation flag must be given positionally. The job, server and
		/// manual-execution fields are optional and null by default, and Execution_Id comes last.
		/// </summary>
		public static int? Executions_StartExecution(
			System.DateTime? Start_Date,
			string ExecutionMode_Code,
			Privobex.Data.YNIndicator? Simulation_Indicator,
			int? Job_Id = default,
			int? Server_Id = default,
			string ManualExecutionType_Name = null,
			string ManualExecution_Configuration = null,
			int? Execution_Id = default
		)
		{
			return new DB.Context(false).Executions_StartExecution(Start_Date, ExecutionMode_Code, Simulation_Indicator, Job_Id, Server_Id, ManualExecutionType_Name, ManualExecution_Configuration, Execution_Id);
		}

		/// <summary>
		/// LastRun_Date is optional; when omitted, null is passed alongside the job id and state
		/// code.
		/// </summary>
		public static void Executions_UpdateJobState(
			int? Job_Id,
			string JobState_Code,
			System.DateTime? LastRun_Date = default
		)
		{
			new DB.Context(false).Executions_UpdateJobState(Job_Id, JobState_Code, LastRun_Date);
		}

		public static int? Hosts_CreateOrUpdateHost(
			string Host_Name,
			string Host_Configuration,
			int? Host_Id = default
		)
		{
			return new DB.Context(false).Hosts_CreateOrUpdateHost(Host_Name, Host_Configuration, Host_Id);
		}

		public static void Hosts_DeleteHost(
			int? Host_Id
		)
		{
			new DB.Context(false).Hosts_DeleteHost(Host_Id);
		}

		public static Privobex.Otter.Data.Tables.Hosts Hosts_GetHost(
			int? Host_Id
		)
		{
			return new DB.Context(false).Hosts_GetHost(Host_Id);
		}

		public static IList<Privobex.Otter.Data.Tables.Hosts> Hosts_GetHosts()
		{
			return new DB.Context(false).Hosts_GetHosts().ToList();
		}

		public static Privobex.Otter.Data.DB.Outputs.Infrastructure_GetInfrastructure Infrastructure_GetInfrastructure()
		{
			return new DB.Context(false).Infrastructure_GetInfrastructure();
		}

		/// <summary>
		/// All thirteen parameters go through in declared order. The server, server-role and
		/// environment targets each arrive as a separate CSV string, and only
		/// TriggeredByTemplate_Id and Job_Id are optional.
		/// </summary>
		public static int? Jobs_CreateJob(
			string JobType_Code,
			string Plan_Name,
			int? Raft_Id,
			int? Schedule_Id,
			string Job_Name,
			string JobTarget_Code,
			System.DateTime? Start_Date,
			Privobex.Data.YNIndicator? Simulation_Indicator,
			string ServerIds_Csv,
			string ServerRoleIds_Csv,
			string EnvironmentIds_Csv,
			int? TriggeredByTemplate_Id = default,
			int? Job_Id = default
		)
		{
			return new DB.Context(false).Jobs_CreateJob(JobType_Code, Plan_Name, Raft_Id, Schedule_Id, Job_Name, JobTarget_Code, Start_Date, Simulation_Indicator, ServerIds_Csv, ServerRoleIds_Csv, EnvironmentIds_Csv, TriggeredByTemplate_Id, Job_Id);
		}

		public static void Jobs_DeleteJob(
			int? Job_Id
		)
		{
			new DB.Context(false).Jobs_DeleteJob(Job_Id);
		}

		/// <summary>
		/// Returns an Outputs object rather than a table row, handed back as the context produced
		/// it.
		/// </summary>
		public static Privobex.Otter.Data.DB.Outputs.Jobs_GetJob Jobs_GetJob(
			int? Job_Id
		)
		{
			return new DB.Context(false).Jobs_GetJob(Job_Id);
		}

		/// <summary>
		/// All three filters are optional, and results come back as Executions_Extended rows, the
		/// same type Executions_GetExecutions returns.
		/// </summary>
		public static IList<Privobex.Otter.Data.Tables.Executions_Extended> Jobs_GetJobHistory(
			int? Execution_Count = default,
			int? Server_Id = default,
			string ExecutionStatus_Code = null
		)
		{
			return new DB.Context(false).Jobs_GetJobHistory(Execution_Count, Server_Id, ExecutionStatus_Code).ToList();
		}

		public static IList<Privobex.Otter.Data.Tables.Jobs_Extended> Jobs_GetJobs(
			string JobType_Code = null,
			string JobState_Code = null
		)
		{
			return new DB.Context(false).Jobs_GetJobs(JobType_Code, JobState_Code).ToList();
		}

		public static IList<Privobex.Otter.Data.Tables.Servers_Extended> Jobs_GetServersForExecution(
			int? Job_Id
		)
		{
			return new DB.Context(false).Jobs_GetServersForExecution(Job_Id).ToList();
		}

		/// <summary>
		/// Only Job_Id is required. Every other field defaults to null, and all seven values are
		/// passed to the context whether or not the caller set them.
		/// </summary>
		public static void Jobs_UpdateRecurringJob(
			int? Job_Id,
			string Plan_Name = null,
			int? Raft_Id = default,
			int? Schedule_Id = default,
			string Job_Name = null,
			System.DateTime? LastRun_Date = default,
			Privobex.Data.YNIndicator? SetDisabled_Indicator = default
		)
		{
			new DB.Context(false).Jobs_UpdateRecurringJob(Job_Id, Plan_Name, Raft_Id, Schedule_Id, Job_Name, LastRun_Date, SetDisabled_Indicator);
		}

		public static int? JobTemplates_CreateOrUpdateJobTemplate(
			string JobTemplate_Name,
			string JobTemplate_Configuration,
			int? JobTemplate_Id = default
		)
		{
			return new DB.Context(false).JobTemplates_CreateOrUpdateJobTemplate(JobTemplate_Name, JobTemplate_Configuration, JobTemplate_Id);
		}

		public static void JobTemplates_DeleteJobTemplate(
			int? JobTemplate_Id
		)
		{
			new DB.Context(false).JobTemplates_DeleteJobTemplate(JobTemplate_Id);
		}

		/// <summary>
		/// Either the id or the name may be given; both default to null and both are always passed.
		/// </summary>
		public static IList<Privobex.Otter.Data.Tables.JobTemplates> JobTemplates_GetJobTemplates(
			int? JobTemplate_Id = default,
			string JobTemplate_Name = null
		)
		{
			return new DB.Context(false).JobTemplates_GetJobTemplates(JobTemplate_Id, JobTemplate_Name).ToList();
		}

		/// <summary>
		/// Only Message_Text is required, while level, category, details bytes, notification flag
		/// and the three related ids all default to null.
		/// </summary>
		public static void LogMessages_AddMessage(
			string Message_Text,
			int? Message_Level = default,
			string Category_Name = null,
			byte[] Details_Bytes = null,
			Privobex.Data.YNIndicator? ShowNotification_Indicator = default,
			int? Job_Id = default,
			int? Server_Id = default,
			int? Environment_Id = default
		)
		{
			new DB.Context(false).LogMessages_AddMessage(Message_Text, Message_Level, Category_Name, Details_Bytes, ShowNotification_Indicator, Job_Id, Server_Id, Environment_Id);
		}

		/// <summary>
		/// LogMessage_Id defaults to null, so calling with no argument passes null to the context.
		/// </summary>
		public static void LogMessages_DeleteMessages(
			int? LogMessage_Id = default
		)
		{
			new DB.Context(false).LogMessages_DeleteMessages(LogMessage_Id);
		}

		public static IList<Privobex.Otter.Data.Tables.LogMessages_Categories> LogMessages_GetCategories()
		{
			return new DB.Context(false).LogMessages_GetCategories().ToList();
		}

		public static Privobex.Otter.Data.Tables.LogMessages_Extended LogMessages_GetMessage(
			int? LogMessage_Id
		)
		{
			return new DB.Context(false).LogMessages_GetMessage(LogMessage_Id);
		}

		/// <summary>
		/// Row_Count must be given positionally, while the level, category and three id filters are
		/// optional.
		/// </summary>
		public static IList<Privobex.Otter.Data.Tables.LogMessages_Extended> LogMessages_GetMessages(
			int? Row_Count,
			int? Message_Level = default,
			string Category_Name = null,
			int? Job_Id = default,
			int? Server_Id = default,
			int? Environment_Id = default
		)
		{
			return new DB.Context(false).LogMessages_GetMessages(Row_Count, Message_Level, Category_Name, Job_Id, Server_Id, Environment_Id).ToList();
		}

		/// <summary>
		/// Environment_Id must be supplied positionally even though it is nullable, and Raft_Id is
		/// last and optional.
		/// </summary>
		public static int? Rafts_CreateOrUpdateRaft(
			string Raft_Name,
			int? Environment_Id,
			string Raft_Configuration,
			int? Raft_Id = default
		)
		{
			return new DB.Context(false).Rafts_CreateOrUpdateRaft(Raft_Name, Environment_Id, Raft_Configuration, Raft_Id);
		}

		/// <summary>
		/// Items are addressed by raft id, item type code and item name, the same three values
		/// Rafts_GetRaftItem takes. Content travels as bytes together with its modified date.
		/// </summary>
		public static void Rafts_CreateOrUpdateRaftItem(
			int? Raft_Id,
			string RaftItemType_Code,
			string RaftItem_Name,
			System.DateTime? Modified_Date,
			byte[] Content_Bytes
		)
		{
			new DB.Context(false).Rafts_CreateOrUpdateRaftItem(Raft_Id, RaftItemType_Code, RaftItem_Name, Modified_Date, Content_Bytes);
		}

		/// <summary>
		/// Unlike Variables_CreateOrUpdateVariable, the value here is a string rather than bytes,
		/// and nothing is returned.
		/// </summary>
		public static void Rafts_CreateOrUpdateRaftVariable(
			int? Raft_Id,
			string Variable_Name,
			string ValueType_Code,
			string Variable_Value
		)
		{
			new DB.Context(false).Rafts_CreateOrUpdateRaftVariable(Raft_Id, Variable_Name, ValueType_Code, Variable_Value);
		}

		public static void Rafts_DeleteRaft(
			int? Raft_Id
		)
		{
			new DB.Context(false).Rafts_DeleteRaft(Raft_Id);
		}

		/// <summary>
		/// A single method covers both reading and deleting. The delete indicator and content bytes
		/// are optional, so a call with only Raft_Id passes two nulls, and the byte-array result is
		/// whatever the context returns.
		/// </summary>
		public static byte[] Rafts_GetOrDeleteLegacyContent(
			int? Raft_Id,
			Privobex.Data.YNIndicator? Delete_Indicator = default,
			byte[] Content_Bytes = null
		)
		{
			return new DB.Context(false).Rafts_GetOrDeleteLegacyContent(Raft_Id, Delete_Indicator, Content_Bytes);
		}

		public static Privobex.Otter.Data.Tables.Rafts Rafts_GetRaft(
			int? Raft_Id
		)
		{
			return new DB.Context(false).Rafts_GetRaft(Raft_Id);
		}

		public static Privobex.Otter.Data.Tables.RaftItems Rafts_GetRaftItem(
			int? Raft_Id,
			string RaftItemType_Code,
			string RaftItem_Name
		)
		{
			return new DB.Context(false).Rafts_GetRaftItem(Raft_Id, RaftItemType_Code, RaftItem_Name);
		}

		/// <summary>
		/// Returns RaftItems_Slim rows, a different type from the RaftItems row that
		/// Rafts_GetRaftItem returns, and the type-code filter is optional.
		/// </summary>
		public static IList<Privobex.Otter.Data.Tables.RaftItems_Slim> Rafts_GetRaftItems(
			int? Raft_Id,
			string RaftItemType_Code = null
		)
		{
			return new DB.Context(false).Rafts_GetRaftItems(Raft_Id, RaftItemType_Code).ToList();
		}

		public static IList<Privobex.Otter.Data.Tables.Rafts> Rafts_GetRafts()
		{
			return new DB.Context(false).Rafts_GetRafts().ToList();
		}

		public static IList<Privobex.Otter.Data.Tables.RaftVariables> Rafts_GetRaftVariables(
			int? Raft_Id
		)
		{
			return new DB.Context(false).Rafts_GetRaftVariables(Raft_Id).ToList();
		}

		/// <summary>
		/// Active_Indicator must be supplied positionally even though it is nullable, and
		/// Schedule_Id is last and optional.
		/// </summary>
		public static int? Schedules_CreateOrUpdateSchedule(
			string Schedule_Name,
			string Schedule_Configuration,
			Privobex.Data.YNIndicator? Active_Indicator,
			int? Schedule_Id = default
		)
		{
			return new DB.Context(false).Schedules_CreateOrUpdateSchedule(Schedule_Name, Schedule_Configuration, Active_Indicator, Schedule_Id);
		}

		public static void Schedules_DeleteSchedule(
			int? Schedule_Id
		)
		{
			new DB.Context(false).Schedules_DeleteSchedule(Schedule_Id);
		}

		public static Privobex.Otter.Data.Tables.Schedules_Extended Schedules_GetSchedule(
			int? Schedule_Id
		)
		{
			return new DB.Context(false).Schedules_GetSchedule(Schedule_Id);
		}

		/// <summary>
		/// The inactive filter has no default here, unlike Servers_GetServers, so callers must pass
		/// it explicitly, even when it is null.
		/// </summary>
		public static IList<Privobex.Otter.Data.Tables.Schedules_Extended> Schedules_GetSchedules(
			Privobex.Data.YNIndicator? IncludeInactive_Indicator
		)
		{
			return new DB.Context(false).Schedules_GetSchedules(IncludeInactive_Indicator).ToList();
		}

		/// <summary>
		/// Privilege_Id comes first and must be given positionally, unlike the trailing optional
		/// ids on the create-or-update methods; all seven values pass through in order.
		/// </summary>
		public static int? Security_AddPrivilege(
			int? Privilege_Id,
			int? UserDirectory_Id,
			string Principal_Name,
			string PrincipalType_Code,
			int? Role_Id,
			int? Environment_Id,
			string PrivilegeType_Code
		)
		{
			return new DB.Context(false).Security_AddPrivilege(Privilege_Id, UserDirectory_Id, Principal_Name, PrincipalType_Code, Role_Id, Environment_Id, PrivilegeType_Code);
		}

		/// <summary>
		/// Role_Id comes first and must be given positionally, and the role's tasks are supplied as
		/// a single CSV string.
		/// </summary>
		public static int? Security_CreateOrUpdateRole(
			int? Role_Id,
			string Role_Name,
			string Role_Description,
			string Tasks_Csv
		)
		{
			return new DB.Context(false).Security_CreateOrUpdateRole(Role_Id, Role_Name, Role_Description, Tasks_Csv);
		}

		public static void Security_DeleteRole(
			int? Role_Id
		)
		{
			new DB.Context(false).Security_DeleteRole(Role_Id);
		}

		/// <summary>
		/// Role_Id is optional and comes last, after the tasks CSV.
		/// </summary>
		public static int? Security_GetOrAddAnonymousRole(
			string Tasks_Csv,
			int? Role_Id = default
		)
		{
			return new DB.Context(false).Security_GetOrAddAnonymousRole(Tasks_Csv, Role_Id);
		}

		/// <summary>
		/// UserDirectory_Id must be supplied positionally, and PrincipalType_Code is optional.
		/// </summary>
		public static IList<Privobex.Otter.Data.Tables.Privileges_Extended> Security_GetPrivileges(
			int? UserDirectory_Id,
			string PrincipalType_Code = null
		)
		{
			return new DB.Context(false).Security_GetPrivileges(UserDirectory_Id, PrincipalType_Code).ToList();
		}

		/// <summary>
		/// Both role getters return Outputs objects rather than lists, so they pass straight
		/// through without ToList.
		/// </summary>
		public static Privobex.Otter.Data.DB.Outputs.Security_GetRole Security_GetRole(
			int? Role_Id
		)
		{
			return new DB.Context(false).Security_GetRole(Role_Id);
		}

		public static Privobex.Otter.Data.DB.Outputs.Security_GetRoles Security_GetRoles(
			Privobex.Data.YNIndicator? IncludeAnonymous_Indicator = default
		)
		{
			return new DB.Context(false).Security_GetRoles(IncludeAnonymous_Indicator);
		}

		public static IList<Privobex.Otter.Data.Tables.Tasks> Security_GetTasks()
		{
			return new DB.Context(false).Security_GetTasks().ToList();
		}

		/// <summary>
		/// Group membership arrives as one CSV string of names, alongside the user name and
		/// directory id.
		/// </summary>
		public static IList<Privobex.Otter.Data.Tables.Privileges_Extended> Security_GetUserPrivileges(
			int? UserDirectory_Id,
			string User_Name,
			string GroupNames_Csv
		)
		{
			return new DB.Context(false).Security_GetUserPrivileges(UserDirectory_Id, User_Name, GroupNames_Csv).ToList();
		}

		public static void Security_RemovePrivilege(
			int? Privilege_Id
		)
		{
			new DB.Context(false).Security_RemovePrivilege(Privilege_Id);
		}

		/// <summary>
		/// A configuration is addressed by server id, type name and key name, the same three values
		/// Servers_SetConfigurationStatus takes.
		/// </summary>
		public static Privobex.Otter.Data.Tables.ServerConfigurations_Extended ServerConfigurations_GetConfiguration(
			int? Server_Id,
			string ServerConfigurationType_Name,
			string ServerConfigurationKey_Name
		)
		{
			return new DB.Context(false).ServerConfigurations_GetConfiguration(Server_Id, ServerConfigurationType_Name, ServerConfigurationKey_Name);
		}

		/// <summary>
		/// All seven parameters must be given positionally, with the collected-on execution id and
		/// collected-for role id passed alongside the package identity.
		/// </summary>
		public static void ServerPackages_CreateOrUpdatePackage(
			int? Server_Id,
			string PackageType_Name,
			string Package_Name,
			string Package_Version,
			int? CollectedOn_Execution_Id,
			string Url_Text,
			int? CollectedFor_ServerRole_Id
		)
		{
			new DB.Context(false).ServerPackages_CreateOrUpdatePackage(Server_Id, PackageType_Name, Package_Name, Package_Version, CollectedOn_Execution_Id, Url_Text, CollectedFor_ServerRole_Id);
		}

		/// <summary>
		/// Every filter defaults to null, so a call with no arguments passes four nulls, and the
		/// context call decides which rows are affected.
		/// </summary>
		public static void ServerPackages_DeletePackages(
			int? Server_Id = default,
			string PackageType_Name = null,
			string Package_Name = null,
			string Package_Version = null
		)
		{
			new DB.Context(false).ServerPackages_DeletePackages(Server_Id, PackageType_Name, Package_Name, Package_Version);
		}

		public static IList<Privobex.Otter.Data.Tables.ServerPackages_Extended> ServerPackages_GetPackages(
			int? Server_Id = default,
			string PackageType_Name = null,
			string Package_Name = null,
			string Package_Version = null
		)
		{
			return new DB.Context(false).ServerPackages_GetPackages(Server_Id, PackageType_Name, Package_Name, Package_Version).ToList();
		}

		/// <summary>
		/// Every parameter after the name is optional. The compatibility shim in the other part of
		/// this class calls the same context method with null in place of the description,
		/// dependency CSV and collect-operations CSV.
		/// </summary>
		public static int? ServerRoles_CreateOrUpdateServerRole(
			string ServerRole_Name,
			string Description_Text = null,
			int? Raft_Id = default,
			string ServerIds_Csv = null,
			string DependsOnServerRoleIds_Csv = null,
			string CollectOperations_Csv = null,
			int? ServerRole_Id = default
		)
		{
			return new DB.Context(false).ServerRoles_CreateOrUpdateServerRole(ServerRole_Name, Description_Text, Raft_Id, ServerIds_Csv, DependsOnServerRoleIds_Csv, CollectOperations_Csv, ServerRole_Id);
		}

		public static void ServerRoles_DeleteServerRole(
			int? ServerRole_Id
		)
		{
			new DB.Context(false).ServerRoles_DeleteServerRole(ServerRole_Id);
		}

		/// <summary>
		/// ServerRole_Id is optional here, so a call with no argument passes null.
		/// </summary>
		public static Privobex.Otter.Data.Tables.ServerRoles_Extended ServerRoles_GetServerRole(
			int? ServerRole_Id = default
		)
		{
			return new DB.Context(false).ServerRoles_GetServerRole(ServerRole_Id);
		}

		public static IList<Privobex.Otter.Data.Tables.ServerRoleDependencies_Extended> ServerRoles_GetServerRoleDependencies(
			int? ServerRole_Id = default
		)
		{
			return new DB.Context(false).ServerRoles_GetServerRoleDependencies(ServerRole_Id).ToList();
		}

		public static IList<Privobex.Otter.Data.Tables.ServerRoles_Extended> ServerRoles_GetServerRoles()
		{
			return new DB.Context(false).ServerRoles_GetServerRoles().ToList();
		}

		/// <summary>
		/// Both ids are optional and passed exactly as given.
		/// </summary>
		public static IList<Privobex.Otter.Data.Tables.ServerRolesEnvironments_Merged> ServerRoles_GetServerRolesEnvironments(
			int? Environment_Id = default,
			int? ServerRole_Id = default
		)
		{
			return new DB.Context(false).ServerRoles_GetServerRolesEnvironments(Environment_Id, ServerRole_Id).ToList();
		}

		public static IList<Privobex.Otter.Data.Tables.ServerRoles_Extended> ServerRoles_SearchServerRoles(
			int? Environment_Id = default,
			string ServerConfiguration_Status_Code = null
		)
		{
			return new DB.Context(false).ServerRoles_SearchServerRoles(Environment_Id, ServerConfiguration_Status_Code).ToList();
		}

		/// <summary>
		/// All seven parameters must be given positionally, and the configuration text and status
		/// code are passed as strings.
		/// </summary>
		public static void Servers_CreateOrUpdateConfiguration(
			int? Server_Id,
			string ServerConfigurationType_Name,
			string ServerConfigurationKey_Name,
			int? CollectedOn_Execution_Id,
			int? CollectedFor_ServerRole_Id,
			string ServerConfiguration_Status_Code,
			string ServerConfiguration_Configuration
		)
		{
			new DB.Context(false).Servers_CreateOrUpdateConfiguration(Server_Id, ServerConfigurationType_Name, ServerConfigurationKey_Name, CollectedOn_Execution_Id, CollectedFor_ServerRole_Id, ServerConfiguration_Status_Code, ServerConfiguration_Configuration);
		}

		/// <summary>
		/// Only the name and the routine execution type are required. Role and environment
		/// memberships come as CSV strings, and Server_Id comes last.
		/// </summary>
		public static int? Servers_CreateOrUpdateServer(
			string Server_Name,
			string RoutineExecutionType_Code,
			int? Host_Id = default,
			string ServerRoleIds_Csv = null,
			string EnvironmentIds_Csv = null,
			string Agent_Configuration = null,
			int? Raft_Id = default,
			Privobex.Data.YNIndicator? Active_Indicator = default,
			string CollectOperations_Csv = null,
			int? Server_Id = default
		)
		{
			return new DB.Context(false).Servers_CreateOrUpdateServer(Server_Name, RoutineExecutionType_Code, Host_Id, ServerRoleIds_Csv, EnvironmentIds_Csv, Agent_Configuration, Raft_Id, Active_Indicator, CollectOperations_Csv, Server_Id);
		}

		public static void Servers_DeleteServer(
			int? Server_Id
		)
		{
			new DB.Context(false).Servers_DeleteServer(Server_Id);
		}

		/// <summary>
		/// Servers_GetServer and Servers_GetServerByName return separate Outputs types, each handed
		/// back directly.
		/// </summary>
		public static Privobex.Otter.Data.DB.Outputs.Servers_GetServer Servers_GetServer(
			int? Server_Id
		)
		{
			return new DB.Context(false).Servers_GetServer(Server_Id);
		}

		public static Privobex.Otter.Data.DB.Outputs.Servers_GetServerByName Servers_GetServerByName(
			string Server_Name
		)
		{
			return new DB.Context(false).Servers_GetServerByName(Server_Name);
		}

		/// <summary>
		/// IncludeInactive_Indicator defaults to null when omitted.
		/// </summary>
		public static IList<Privobex.Otter.Data.Tables.Servers_Extended> Servers_GetServers(
			Privobex.Data.YNIndicator? IncludeInactive_Indicator = default
		)
		{
			return new DB.Context(false).Servers_GetServers(IncludeInactive_Indicator).ToList();
		}

		public static IList<Privobex.Otter.Data.Tables.Servers_Extended> Servers_GetServersByRoleName(
			string ServerRole_Name
		)
		{
			return new DB.Context(false).Servers_GetServersByRoleName(ServerRole_Name).ToList();
		}

		/// <summary>
		/// Returns an Outputs object even though it performs a search, so there is no ToList; both
		/// filters are optional.
		/// </summary>
		public static Privobex.Otter.Data.DB.Outputs.Servers_SearchServers Servers_SearchServers(
			int? Has_ServerRole_Id = default,
			int? In_Environment_Id = default
		)
		{
			return new DB.Context(false).Servers_SearchServers(Has_ServerRole_Id, In_Environment_Id);
		}

		public static void Servers_SetConfigurationStatus(
			int? Server_Id,
			string ServerConfigurationType_Name,
			string ServerConfigurationKey_Name,
			string ServerConfiguration_Status_Code
		)
		{
			new DB.Context(false).Servers_SetConfigurationStatus(Server_Id, ServerConfigurationType_Name, ServerConfigurationKey_Name, ServerConfiguration_Status_Code);
		}

		/// <summary>
		/// Takes only the server id and the id of the execution it was collected on.
		/// </summary>
		public static void Servers_SetUnknownConfiguration(
			int? Server_Id,
			int? CollectedOn_Execution_Id
		)
		{
			new DB.Context(false).Servers_SetUnknownConfiguration(Server_Id, CollectedOn_Execution_Id);
		}
	}
}
