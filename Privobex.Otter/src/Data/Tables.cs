/*
 * Declares plain row classes whose settable properties follow a Table_Column naming pattern and
 * carry no behavior, so code that fills or reads them depends only on property names and types.
 * Nullable int?, DateTime? and YNIndicator? properties mark values that can be absent, while
 * non-nullable int and DateTime properties read as 0 and DateTime.MinValue when never set.
 * Thirteen classes are marked Obsolete with the error flag set, so any reference to them stops
 * compilation; each has an _Extended counterpart that repeats all of its properties and adds
 * joined names, counts or status fields.
 */
using System;
using Privobex.Data;

namespace Privobex.Otter.Data
{
    namespace Tables
    {
        /// <summary>
        /// Records one request made with an API key, identified by ApiKey_Text, the same string
        /// property ApiKeys carries, rather than by the integer ApiKey_Id.
        /// </summary>
        public class ApiKeyAccessLogs
        {
            public int ApiKeyAccessLog_Id {get;set;}
            public string ApiKey_Text {get;set;}
            public DateTime Request_Date {get;set;}
            public string Request_Url {get;set;}
            public string Request_Method {get;set;}
            public string Request_Ip_Address {get;set;}
            /// <summary>
            /// Request and response bodies are raw byte arrays, so no text encoding is assumed
            /// here, and either is null until set.
            /// </summary>
            public byte[] Request_Body {get;set;}
            /// <summary>
            /// A plain int, so a row whose status was never assigned reads as 0 rather than as
            /// missing.
            /// </summary>
            public int Response_StatusCode {get;set;}
            public byte[] Response_Body {get;set;}
        }

        /// <summary>
        /// ApiKey_Configuration is free text; nothing in this class parses or checks it.
        /// </summary>
        public class ApiKeys
        {
            public int ApiKey_Id {get;set;}
            public string ApiKey_Text {get;set;}
            public string ApiKey_Description {get;set;}
            public string ApiKey_Configuration {get;set;}
        }

        /// <summary>
        /// A string key and value with no id property; both strings are null until set.
        /// </summary>
        public class Configuration
        {
            public string Key_Name {get;set;}
            public string Value_Text {get;set;}
        }

        /// <summary>
        /// Passing true to Obsolete makes any use of this class a compile error rather than a
        /// warning; Credentials_Extended holds every property below plus Environment_Name.
        /// </summary>
        [Obsolete("Credentials is obsolete. Use Credentials_Extended instead.", true)]
        public class Credentials
        {
            public int Credential_Id {get;set;}
            public int? Environment_Id {get;set;}
            public string Credential_Name {get;set;}
            public string CredentialType_Name {get;set;}
            public byte[] LegacyConfiguration_Bytes {get;set;}
            public string Configuration_Xml {get;set;}
            /// <summary>
            /// Elsewhere in this file YNIndicator is written as YNIndicator?, which the language
            /// allows only for value types, so an unset property here holds the type's default
            /// value, not null.
            /// </summary>
            public YNIndicator AllowFunctionAccess_Indicator {get;set;}
        }

        /// <summary>
        /// Same seven properties as Credentials, with Configuration_Xml and
        /// LegacyConfiguration_Bytes in swapped order, plus Environment_Name.
        /// </summary>
        public class Credentials_Extended
        {
            public int Credential_Id {get;set;}
            /// <summary>
            /// Nullable, so a credential can have no environment id at all.
            /// </summary>
            public int? Environment_Id {get;set;}
            public string Credential_Name {get;set;}
            public string CredentialType_Name {get;set;}
            public string Configuration_Xml {get;set;}
            public byte[] LegacyConfiguration_Bytes {get;set;}
            public YNIndicator AllowFunctionAccess_Indicator {get;set;}
            public string Environment_Name {get;set;}
        }

        /// <summary>
        /// A compile error on use; Environments_Extended repeats these three properties and adds
        /// the parent name, counts and aggregate status codes.
        /// </summary>
        [Obsolete("Environments is obsolete. Use Environments_Extended instead.", true)]
        public class Environments
        {
            public int Environment_Id {get;set;}
            public string Environment_Name {get;set;}
            public int? Parent_Environment_Id {get;set;}
        }

        public class Environments_Extended
        {
            public int Environment_Id {get;set;}
            public string Environment_Name {get;set;}
            /// <summary>
            /// A null Parent_Environment_Id lets an environment have no parent, and
            /// Parent_Environment_Name sits beside it.
            /// </summary>
            public int? Parent_Environment_Id {get;set;}
            public string Parent_Environment_Name {get;set;}
            /// <summary>
            /// The counts are int?, so a reader can tell null apart from 0.
            /// </summary>
            public int? Roles_Count {get;set;}
            public int? Servers_Count {get;set;}
            /// <summary>
            /// Two separate status strings: one for the environment itself and one named for its
            /// descendants.
            /// </summary>
            public string Aggregate_ServerConfiguration_Status_Code {get;set;}
            public string Descendants_Aggregate_ServerConfiguration_Status_Code {get;set;}
        }

        /// <summary>
        /// Only a pair of ids linking one environment to one server; nothing in this class prevents
        /// the same pair from appearing twice.
        /// </summary>
        public class EnvironmentServers
        {
            public int Environment_Id {get;set;}
            public int Server_Id {get;set;}
        }

        /// <summary>
        /// A compile error on use; Executions_Extended carries all six of these properties.
        /// </summary>
        [Obsolete("Executions is obsolete. Use Executions_Extended instead.", true)]
        public class Executions
        {
            public int Execution_Id {get;set;}
            public DateTime Start_Date {get;set;}
            public DateTime? End_Date {get;set;}
            public string ExecutionStatus_Code {get;set;}
            public string ExecutionRunState_Code {get;set;}
            public string ExecutionMode_Code {get;set;}
        }

        /// <summary>
        /// Combines the six Executions properties with the PlanExecutions fields (Job_Id,
        /// Server_Id, simulation and drift flags), the ManualExecutions fields under
        /// Manual-prefixed names, and job and raft details.
        /// </summary>
        public class Executions_Extended
        {
            public int Execution_Id {get;set;}
            public int? Job_Id {get;set;}
            public int? Server_Id {get;set;}
            public string Server_Name {get;set;}
            public DateTime Start_Date {get;set;}
            public DateTime? End_Date {get;set;}
            public string ExecutionStatus_Code {get;set;}
            public string ExecutionRunState_Code {get;set;}
            public string ExecutionMode_Code {get;set;}
            /// <summary>
            /// These flags are YNIndicator? here, while PlanExecutions declares them non-nullable,
            /// so only this class can hold null for them.
            /// </summary>
            public YNIndicator? Simulation_Indicator {get;set;}
            public YNIndicator? DriftDetected_Indicator {get;set;}
            public string Plan_Name {get;set;}
            public int? Raft_Id {get;set;}
            public string Raft_Name {get;set;}
            public string Job_Name {get;set;}
            public string JobTarget_Code {get;set;}
            public DateTime? Job_Start_Date {get;set;}
            public DateTime? LastRun_Date {get;set;}
            public YNIndicator? Job_Simulation_Indicator {get;set;}
            public string JobState_Code {get;set;}
            /// <summary>
            /// Match ManualExecutions.Execution_Configuration and ExecutionType_Name under prefixed
            /// names.
            /// </summary>
            public string ManualExecution_Configuration {get;set;}
            public string ManualExecutionType_Name {get;set;}
        }

        /// <summary>
        /// Holds only a name, so a group is identified by its Group_Name string, which UserGroups
        /// also uses.
        /// </summary>
        public class Groups
        {
            public string Group_Name {get;set;}
        }

        public class Hosts
        {
            public int Host_Id {get;set;}
            public string Host_Name {get;set;}
            /// <summary>
            /// Host_Configuration is a single free-text string.
            /// </summary>
            public string Host_Configuration {get;set;}
        }

        /// <summary>
        /// Host_Id is required but Server_Id is int?, so a row can be tied to a host without being
        /// linked to any server; UniqueId_Text is a string identifier separate from both.
        /// </summary>
        public class HostServers
        {
            public int Host_Id {get;set;}
            public string UniqueId_Text {get;set;}
            public string Display_Name {get;set;}
            public string StatusName_Text {get;set;}
            /// <summary>
            /// Non-nullable, so an unset row holds YNIndicator's default value.
            /// </summary>
            public YNIndicator Running_Indicator {get;set;}
            public int? Server_Id {get;set;}
        }

        /// <summary>
        /// Links a job to an environment by id; JobServerRoles and JobServers below have the same
        /// two-id shape for server roles and servers.
        /// </summary>
        public class JobEnvironments
        {
            public int Job_Id {get;set;}
            public int Environment_Id {get;set;}
        }

        /// <summary>
        /// A compile error on use; Jobs_Extended carries all twelve of these properties plus raft,
        /// schedule, latest completed execution and template fields.
        /// </summary>
        [Obsolete("Jobs is obsolete. Use Jobs_Extended instead.", true)]
        public class Jobs
        {
            public int Job_Id {get;set;}
            public string JobType_Code {get;set;}
            public string Plan_Name {get;set;}
            public int? Raft_Id {get;set;}
            public int? Schedule_Id {get;set;}
            public string Job_Name {get;set;}
            public string JobTarget_Code {get;set;}
            public DateTime? LastRun_Date {get;set;}
            public DateTime? Start_Date {get;set;}
            public YNIndicator Simulation_Indicator {get;set;}
            public string JobState_Code {get;set;}
            /// <summary>
            /// A nullable link by id to a JobTemplates row.
            /// </summary>
            public int? TriggeredByTemplate_Id {get;set;}
        }

        public class Jobs_Extended
        {
            public int Job_Id {get;set;}
            public string JobType_Code {get;set;}
            public string Plan_Name {get;set;}
            public int? Raft_Id {get;set;}
            public string Raft_Name {get;set;}
            public string Job_Name {get;set;}
            public string JobTarget_Code {get;set;}
            public DateTime? Start_Date {get;set;}
            public DateTime? LastRun_Date {get;set;}
            public YNIndicator Simulation_Indicator {get;set;}
            public string JobState_Code {get;set;}
            public int? Schedule_Id {get;set;}
            public string Schedule_Name {get;set;}
            public string Schedule_Configuration {get;set;}
            /// <summary>
            /// Nullable here, unlike Schedules.Active_Indicator, so it can be null together with a
            /// null Schedule_Id.
            /// </summary>
            public YNIndicator? Schedule_Active_Indicator {get;set;}
            /// <summary>
            /// The latest completed execution's id and start date are both nullable.
            /// </summary>
            public int? LatestCompleted_Execution_Id {get;set;}
            public DateTime? LatestCompleted_Execution_Start_Date {get;set;}
            public int? TriggeredByTemplate_Id {get;set;}
            /// <summary>
            /// The template name sits beside the nullable TriggeredByTemplate_Id.
            /// </summary>
            public string TriggeredByTemplate_Name {get;set;}
        }

        public class JobServerRoles
        {
            public int Job_Id {get;set;}
            public int ServerRole_Id {get;set;}
        }

        public class JobServers
        {
            public int Job_Id {get;set;}
            public int Server_Id {get;set;}
        }

        /// <summary>
        /// A template's settings are one JobTemplate_Configuration string keyed by JobTemplate_Id.
        /// </summary>
        public class JobTemplates
        {
            public int JobTemplate_Id {get;set;}
            public string JobTemplate_Name {get;set;}
            public string JobTemplate_Configuration {get;set;}
        }

        /// <summary>
        /// A compile error on use; LogMessages_Extended repeats all ten properties and adds server,
        /// job and environment names.
        /// </summary>
        [Obsolete("LogMessages is obsolete. Use LogMessages_Extended instead.", true)]
        public class LogMessages
        {
            public int LogMessage_Id {get;set;}
            public DateTime Logged_Date {get;set;}
            public string Message_Text {get;set;}
            public int Message_Level {get;set;}
            public string Category_Name {get;set;}
            /// <summary>
            /// Extra detail is kept as raw bytes, apart from the Message_Text string.
            /// </summary>
            public byte[] Details_Bytes {get;set;}
            public YNIndicator ShowNotification_Indicator {get;set;}
            public int? Job_Id {get;set;}
            public int? Server_Id {get;set;}
            public int? Environment_Id {get;set;}
        }

        /// <summary>
        /// One category name, matching the Category_Name string property on the log message
        /// classes.
        /// </summary>
        public class LogMessages_Categories
        {
            public string Category_Name {get;set;}
        }

        /// <summary>
        /// Server_Id, Job_Id and Environment_Id are each nullable, and each is paired with a name
        /// property.
        /// </summary>
        public class LogMessages_Extended
        {
            public int LogMessage_Id {get;set;}
            public DateTime Logged_Date {get;set;}
            public string Message_Text {get;set;}
            public string Category_Name {get;set;}
            public int Message_Level {get;set;}
            public byte[] Details_Bytes {get;set;}
            public YNIndicator ShowNotification_Indicator {get;set;}
            public int? Server_Id {get;set;}
            public string Server_Name {get;set;}
            public int? Job_Id {get;set;}
            public string Job_Name {get;set;}
            public int? Environment_Id {get;set;}
            public string Environment_Name {get;set;}
        }

        /// <summary>
        /// Keyed by Execution_Id, the same property name Executions uses; the type name and
        /// configuration are both strings.
        /// </summary>
        public class ManualExecutions
        {
            public int Execution_Id {get;set;}
            public string ExecutionType_Name {get;set;}
            public string Execution_Configuration {get;set;}
        }

        /// <summary>
        /// Both flags are non-nullable, so a row that never sets them holds YNIndicator's default
        /// for each, while Job_Id and Server_Id can be null.
        /// </summary>
        public class PlanExecutions
        {
            public int Execution_Id {get;set;}
            public int? Job_Id {get;set;}
            public int? Server_Id {get;set;}
            public YNIndicator Simulation_Indicator {get;set;}
            public YNIndicator DriftDetected_Indicator {get;set;}
        }

        /// <summary>
        /// A compile error on use; Privileges_Extended repeats these seven properties and adds
        /// Role_Name and Environment_Name.
        /// </summary>
        [Obsolete("Privileges is obsolete. Use Privileges_Extended instead.", true)]
        public class Privileges
        {
            public int Privilege_Id {get;set;}
            public string Principal_Name {get;set;}
            public string PrivilegeType_Code {get;set;}
            public string PrincipalType_Code {get;set;}
            public int Role_Id {get;set;}
            public int? Environment_Id {get;set;}
            public int UserDirectory_Id {get;set;}
        }

        /// <summary>
        /// Role_Id and UserDirectory_Id are required ints, while Environment_Id is optional, and
        /// each name property sits beside its id.
        /// </summary>
        public class Privileges_Extended
        {
            public int Privilege_Id {get;set;}
            public string Principal_Name {get;set;}
            public string PrincipalType_Code {get;set;}
            public string PrivilegeType_Code {get;set;}
            public int UserDirectory_Id {get;set;}
            public int? Environment_Id {get;set;}
            public int Role_Id {get;set;}
            public string Role_Name {get;set;}
            public string Environment_Name {get;set;}
        }

        /// <summary>
        /// A raft's content is one byte array keyed only by Raft_Id.
        /// </summary>
        public class RaftContents
        {
            public int Raft_Id {get;set;}
            public byte[] Content_Bytes {get;set;}
        }

        /// <summary>
        /// Modified_Date is non-nullable, so an unset value reads as DateTime.MinValue, and
        /// Content_Bytes is null until set.
        /// </summary>
        public class RaftItems
        {
            public int Raft_Id {get;set;}
            public string RaftItemType_Code {get;set;}
            public string RaftItem_Name {get;set;}
            public DateTime Modified_Date {get;set;}
            public byte[] Content_Bytes {get;set;}
        }

        /// <summary>
        /// RaftItems without Content_Bytes, so a list of items can be held without their contents.
        /// </summary>
        public class RaftItems_Slim
        {
            public int Raft_Id {get;set;}
            public string RaftItemType_Code {get;set;}
            public string RaftItem_Name {get;set;}
            public DateTime Modified_Date {get;set;}
        }

        /// <summary>
        /// Raft_Configuration is free text, and Environment_Id may be null.
        /// </summary>
        public class Rafts
        {
            public int Raft_Id {get;set;}
            public string Raft_Name {get;set;}
            public int? Environment_Id {get;set;}
            public string Raft_Configuration {get;set;}
        }

        /// <summary>
        /// The value is a string here, with ValueType_Code as a separate string, while Variables
        /// stores its value as bytes.
        /// </summary>
        public class RaftVariables
        {
            public int Raft_Id {get;set;}
            public string Variable_Name {get;set;}
            public string ValueType_Code {get;set;}
            public string Variable_Value {get;set;}
        }

        /// <summary>
        /// EnvironmentScopable_Indicator also appears on Tasks, with the same non-nullable type.
        /// </summary>
        public class Roles
        {
            public int Role_Id {get;set;}
            public string Role_Name {get;set;}
            public string Role_Description {get;set;}
            public YNIndicator EnvironmentScopable_Indicator {get;set;}
        }

        /// <summary>
        /// A compile error on use; RoleTasks_Extended keeps both ids and adds Role_Name and
        /// Task_Name.
        /// </summary>
        [Obsolete("RoleTasks is obsolete. Use RoleTasks_Extended instead.", true)]
        public class RoleTasks
        {
            public int Role_Id {get;set;}
            public int Task_Id {get;set;}
        }

        public class RoleTasks_Extended
        {
            public int Role_Id {get;set;}
            public string Role_Name {get;set;}
            public int Task_Id {get;set;}
            public string Task_Name {get;set;}
        }

        /// <summary>
        /// A compile error on use; Schedules_Extended keeps all four properties and adds
        /// Active_Job_Count.
        /// </summary>
        [Obsolete("Schedules is obsolete. Use Schedules_Extended instead.", true)]
        public class Schedules
        {
            public int Schedule_Id {get;set;}
            public string Schedule_Name {get;set;}
            public string Schedule_Configuration {get;set;}
            public YNIndicator Active_Indicator {get;set;}
        }

        public class Schedules_Extended
        {
            public int Schedule_Id {get;set;}
            public string Schedule_Name {get;set;}
            public string Schedule_Configuration {get;set;}
            public YNIndicator Active_Indicator {get;set;}
            /// <summary>
            /// Nullable, so a reader can tell an absent count apart from 0.
            /// </summary>
            public int? Active_Job_Count {get;set;}
        }

        /// <summary>
        /// Entries share Execution_Id and Scope_Sequence with ScopedExecutionLogs and carry
        /// LogEntry_Sequence as a separate integer; the text is stored as bytes.
        /// </summary>
        public class ScopedExecutionLogEntries
        {
            public int Execution_Id {get;set;}
            public int LogEntry_Sequence {get;set;}
            public int Scope_Sequence {get;set;}
            public int LogEntry_Level {get;set;}
            public byte[] LogEntry_Text {get;set;}
            public DateTime LogEntry_Date {get;set;}
        }

        public class ScopedExecutionLogs
        {
            public int Execution_Id {get;set;}
            public int Scope_Sequence {get;set;}
            /// <summary>
            /// Nullable, so a scope can name another Scope_Sequence of the same execution as its
            /// parent, or none at all.
            /// </summary>
            public int? Parent_Scope_Sequence {get;set;}
            /// <summary>
            /// The scope name is bytes, not a string, like LogEntry_Text.
            /// </summary>
            public byte[] Scope_Name {get;set;}
            public DateTime Start_Date {get;set;}
            public DateTime? End_Date {get;set;}
            /// <summary>
            /// End_Date and HighestLogEntry_Level are both nullable, so either can be left empty.
            /// </summary>
            public int? HighestLogEntry_Level {get;set;}
        }

        /// <summary>
        /// A compile error on use; ServerConfigurations_Extended keeps all eight properties and
        /// adds server, role, job and execution details.
        /// </summary>
        [Obsolete("ServerConfigurations is obsolete. Use ServerConfigurations_Extended instead.", true)]
        public class ServerConfigurations
        {
            public int Server_Id {get;set;}
            public string ServerConfigurationType_Name {get;set;}
            public string ServerConfigurationKey_Name {get;set;}
            public string ServerConfiguration_Status_Code {get;set;}
            /// <summary>
            /// CollectedOn_Execution_Id is a required int here, while the role and remediation job
            /// ids are nullable.
            /// </summary>
            public int CollectedOn_Execution_Id {get;set;}
            public int? CollectedFor_ServerRole_Id {get;set;}
            public int? RemediatedWith_Job_Id {get;set;}
            public string ServerConfiguration_Configuration {get;set;}
        }

        public class ServerConfigurations_Extended
        {
            public int Server_Id {get;set;}
            public string ServerConfigurationType_Name {get;set;}
            public string ServerConfigurationKey_Name {get;set;}
            public string ServerConfiguration_Status_Code {get;set;}
            public int CollectedOn_Execution_Id {get;set;}
            public int? CollectedFor_ServerRole_Id {get;set;}
            public int? RemediatedWith_Job_Id {get;set;}
            public string ServerConfiguration_Configuration {get;set;}
            public string Server_Name {get;set;}
            public string ServerRole_Name {get;set;}
            public string RemediatedWith_Job_Name {get;set;}
            public DateTime? RemediatedWith_Job_Start_Date {get;set;}
            public DateTime? CollectedOn_Execution_Start_Date {get;set;}
        }

        /// <summary>
        /// A compile error on use; ServerPackages_Extended keeps all seven properties and adds
        /// server, execution and role details.
        /// </summary>
        [Obsolete("ServerPackages is obsolete. Use ServerPackages_Extended instead.", true)]
        public class ServerPackages
        {
            public int Server_Id {get;set;}
            public string PackageType_Name {get;set;}
            public string Package_Name {get;set;}
            public string Package_Version {get;set;}
            /// <summary>
            /// Nullable here, unlike CollectedOn_Execution_Id in ServerConfigurations.
            /// </summary>
            public int? CollectedOn_Execution_Id {get;set;}
            public string Url_Text {get;set;}
            public int? CollectedFor_ServerRole_Id {get;set;}
        }

        public class ServerPackages_Extended
        {
            public int Server_Id {get;set;}
            public string PackageType_Name {get;set;}
            public string Package_Name {get;set;}
            public string Package_Version {get;set;}
            public string Url_Text {get;set;}
            public int? CollectedOn_Execution_Id {get;set;}
            public string Server_Name {get;set;}
            public DateTime? CollectedOn_Execution_Start_Date {get;set;}
            public DateTime? CollectedOn_Execution_End_Date {get;set;}
            public int? CollectedFor_ServerRole_Id {get;set;}
            public string CollectedFor_ServerRole_Name {get;set;}
        }

        /// <summary>
        /// A compile error on use; the _Extended class adds both role names to the two ids.
        /// </summary>
        [Obsolete("ServerRoleDependencies is obsolete. Use ServerRoleDependencies_Extended instead.", true)]
        public class ServerRoleDependencies
        {
            public int ServerRole_Id {get;set;}
            public int DependsOn_ServerRole_Id {get;set;}
        }

        public class ServerRoleDependencies_Extended
        {
            public int ServerRole_Id {get;set;}
            public string ServerRole_Name {get;set;}
            public int DependsOn_ServerRole_Id {get;set;}
            public string DependsOn_ServerRole_Name {get;set;}
        }

        /// <summary>
        /// A compile error on use; ServerRoles_Extended keeps all five properties and adds counts,
        /// aggregates and Raft_Name.
        /// </summary>
        [Obsolete("ServerRoles is obsolete. Use ServerRoles_Extended instead.", true)]
        public class ServerRoles
        {
            public int ServerRole_Id {get;set;}
            public string ServerRole_Name {get;set;}
            public int? Raft_Id {get;set;}
            public string Description_Text {get;set;}
            /// <summary>
            /// A single comma-separated string; nothing in this class splits it.
            /// </summary>
            public string CollectOperations_Csv {get;set;}
        }

        public class ServerRoles_Extended
        {
            public int ServerRole_Id {get;set;}
            public string ServerRole_Name {get;set;}
            public string Description_Text {get;set;}
            /// <summary>
            /// The counts and the latest collection-run fields are nullable, while
            /// AllDriftPendingRemediation_Indicator is not.
            /// </summary>
            public int? Servers_Count {get;set;}
            public int? Environments_Count {get;set;}
            public string Aggregate_ServerConfiguration_Status_Code {get;set;}
            public string Aggregate_Latest_CollectionRun_ExecutionStatus_Code {get;set;}
            public int? Aggregate_Latest_CollectionRun_Execution_Id {get;set;}
            public DateTime? Aggregate_Latest_CollectionRun_Start_Date {get;set;}
            public YNIndicator AllDriftPendingRemediation_Indicator {get;set;}
            public int? Raft_Id {get;set;}
            public string Raft_Name {get;set;}
            public string CollectOperations_Csv {get;set;}
        }

        /// <summary>
        /// Every property is non-nullable, so each row pairs one role with one environment, by id
        /// and by name.
        /// </summary>
        public class ServerRolesEnvironments_Merged
        {
            public int ServerRole_Id {get;set;}
            public string ServerRole_Name {get;set;}
            public int Environment_Id {get;set;}
            public string Environment_Name {get;set;}
        }

        /// <summary>
        /// Links a server role to a server by id, with no other data.
        /// </summary>
        public class ServerRoleServers
        {
            public int ServerRole_Id {get;set;}
            public int Server_Id {get;set;}
        }

        /// <summary>
        /// A compile error on use; Servers_Extended keeps all nine properties and adds
        /// configuration status, remediation, host, raft and latest collection-run fields.
        /// </summary>
        [Obsolete("Servers is obsolete. Use Servers_Extended instead.", true)]
        public class Servers
        {
            public int Server_Id {get;set;}
            public int? Host_Id {get;set;}
            public int? Raft_Id {get;set;}
            public string ServerStatus_Code {get;set;}
            public string Server_Name {get;set;}
            public string RoutineExecutionType_Code {get;set;}
            public string Agent_Configuration {get;set;}
            public YNIndicator Active_Indicator {get;set;}
            public string CollectOperations_Csv {get;set;}
        }

        public class Servers_Extended
        {
            public int Server_Id {get;set;}
            public int? Host_Id {get;set;}
            public int? Raft_Id {get;set;}
            public string ServerStatus_Code {get;set;}
            public string Server_Name {get;set;}
            public string RoutineExecutionType_Code {get;set;}
            public string Agent_Configuration {get;set;}
            public YNIndicator Active_Indicator {get;set;}
            public string CollectOperations_Csv {get;set;}
            public string ServerConfiguration_Status_Code {get;set;}
            public YNIndicator AllDriftPendingRemediation_Indicator {get;set;}
            public DateTime? FinalRemediation_Job_Start_Date {get;set;}
            public int? FinalRemediation_Job_Id {get;set;}
            public string Host_Name {get;set;}
            public string Raft_Name {get;set;}
            public DateTime? Latest_CollectionRun_Start_Date {get;set;}
            public int? Latest_CollectionRun_Execution_Id {get;set;}
            /// <summary>
            /// The latest run's status and run state appear under these names rather than the
            /// ExecutionStatus_Code and ExecutionRunState_Code names used on Executions.
            /// </summary>
            public string Latest_CollectionRun_Execution_Status {get;set;}
            public string Latest_CollectionRun_Execution_RunState {get;set;}
        }

        public class Tasks
        {
            public int Task_Id {get;set;}
            public string Task_Name {get;set;}
            /// <summary>
            /// A non-nullable flag, matching the one on Roles.
            /// </summary>
            public YNIndicator EnvironmentScopable_Indicator {get;set;}
        }

        public class UserDirectories
        {
            public int UserDirectory_Id {get;set;}
            public string UserDirectory_Name {get;set;}
            /// <summary>
            /// UserDirectory_Configuration is a single string keyed by UserDirectory_Id.
            /// </summary>
            public string UserDirectory_Configuration {get;set;}
        }

        /// <summary>
        /// Links users to groups by name strings rather than ids, so renaming a user or group
        /// changes the values stored here.
        /// </summary>
        public class UserGroups
        {
            public string User_Name {get;set;}
            public string Group_Name {get;set;}
        }

        /// <summary>
        /// Salt and password are raw byte arrays; nothing in this class builds or checks them.
        /// </summary>
        public class Users
        {
            public string User_Name {get;set;}
            public string Display_Name {get;set;}
            public string Email_Address {get;set;}
            public byte[] Salt_Bytes {get;set;}
            public byte[] Password_Bytes {get;set;}
            public YNIndicator ChangePasswordOnLogin_Indicator {get;set;}
        }

        /// <summary>
        /// Five nullable owner ids can attach a variable to a server, environment, server role, job
        /// or host.
        /// </summary>
        public class Variables
        {
            public int Variable_Id {get;set;}
            public int? Server_Id {get;set;}
            public int? Environment_Id {get;set;}
            public int? ServerRole_Id {get;set;}
            public int? Job_Id {get;set;}
            public int? Host_Id {get;set;}
            public string Variable_Name {get;set;}
            public string ValueType_Code {get;set;}
            /// <summary>
            /// The value is bytes, with ValueType_Code given as a separate string.
            /// </summary>
            public byte[] Variable_Value {get;set;}
            /// <summary>
            /// All three flags are non-nullable, so each unset flag holds YNIndicator's default.
            /// </summary>
            public YNIndicator Sensitive_Indicator {get;set;}
            public YNIndicator EvaluateVariables_Indicator {get;set;}
            public YNIndicator LegacyFormat_Indicator {get;set;}
        }
    }
}
