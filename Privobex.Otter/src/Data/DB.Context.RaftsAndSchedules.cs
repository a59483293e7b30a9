using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Privobex.Data;
using Privobex.Diagnostics;
using Privobex.Otter;
using Privobex.Otter.Data.Tables;
namespace Privobex.Otter.Data
{
    public static partial class DB
    {
        public sealed partial class Context : OtterDatabaseContext
        {
            /// <summary>
			/// Wraps the CreateOrUpdateRaft stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			/// <param name="Raft_Name">Nullable parameter (type length 50).</param>
			/// <param name="Environment_Id">Nullable parameter (type length 0).</param>
			/// <param name="Raft_Configuration">Nullable parameter (type length 0).</param>
			/// <param name="Raft_Id">Nullable parameter (type length 0).</param>
			public System.Threading.Tasks.Task<int?> Rafts_CreateOrUpdateRaftAsync(string Raft_Name, int? Environment_Id, string Raft_Configuration, int? Raft_Id = null)
            {
                var procedure = "Rafts_CreateOrUpdateRaft";
                var parameters = new GenericDbParameter[]
                {
					new GenericDbParameter("@Raft_Name", System.Data.DbType.String, 50, System.Data.ParameterDirection.Input, Raft_Name),
					new GenericDbParameter("@Environment_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Environment_Id),
					new GenericDbParameter("@Raft_Configuration", System.Data.DbType.Xml, 0, System.Data.ParameterDirection.Input, Raft_Configuration),
					new GenericDbParameter("@Raft_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.InputOutput, Raft_Id),
                };
                return this.ExecuteScalarAsync<int?>(procedure, parameters, outputParameter: 3);
            }

            /// <summary>
			/// Wraps the CreateOrUpdateRaftItem stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			/// <param name="Raft_Id">Nullable parameter (type length 0).</param>
			/// <param name="RaftItemType_Code">Nullable parameter (type length 1).</param>
			/// <param name="RaftItem_Name">Nullable parameter (type length 200).</param>
			/// <param name="Modified_Date">Nullable parameter (type length 0).</param>
			/// <param name="Content_Bytes">Nullable parameter (type length -1).</param>
			public void Rafts_CreateOrUpdateRaftItem(int? Raft_Id, string RaftItemType_Code, string RaftItem_Name, DateTime? Modified_Date, byte[] Content_Bytes)
            {
                var procedure = "Rafts_CreateOrUpdateRaftItem";
                var parameters = new GenericDbParameter[]
                {
					new GenericDbParameter("@Raft_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Raft_Id),
					new GenericDbParameter("@RaftItemType_Code", System.Data.DbType.AnsiStringFixedLength, 1, System.Data.ParameterDirection.Input, RaftItemType_Code),
					new GenericDbParameter("@RaftItem_Name", System.Data.DbType.AnsiString, 200, System.Data.ParameterDirection.Input, RaftItem_Name),
					new GenericDbParameter("@Modified_Date", System.Data.DbType.DateTime, 0, System.Data.ParameterDirection.Input, Modified_Date),
					new GenericDbParameter("@Content_Bytes", System.Data.DbType.Binary, -1, System.Data.ParameterDirection.Input, Content_Bytes),
                };
                this.ExecuteNonQuery(procedure, parameters);
            }
            /// <summary>
			/// Wraps the CreateOrUpdateRaftItem stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			/// <param name="Raft_Id">Nullable parameter (type length 0).</param>
			/// <param name="RaftItemType_Code">Nullable parameter (type length 1).</param>
			/// <param name="RaftItem_Name">Nullable parameter (type length 200).</param>
			/// <param name="Modified_Date">Nullable parameter (type length 0).</param>
			/// <param name="Content_Bytes">Nullable parameter (type length -1).</param>
			public System.Threading.Tasks.Task Rafts_CreateOrUpdateRaftItemAsync(int? Raft_Id, string RaftItemType_Code, string RaftItem_Name, DateTime? Modified_Date, byte[] Content_Bytes)
            {
                var procedure = "Rafts_CreateOrUpdateRaftItem";
                var parameters = new GenericDbParameter[]
                {
					new GenericDbParameter("@Raft_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Raft_Id),
					new GenericDbParameter("@RaftItemType_Code", System.Data.DbType.AnsiStringFixedLength, 1, System.Data.ParameterDirection.Input, RaftItemType_Code),
					new GenericDbParameter("@RaftItem_Name", System.Data.DbType.AnsiString, 200, System.Data.ParameterDirection.Input, RaftItem_Name),
					new GenericDbParameter("@Modified_Date", System.Data.DbType.DateTime, 0, System.Data.ParameterDirection.Input, Modified_Date),
					new GenericDbParameter("@Content_Bytes", System.Data.DbType.Binary, -1, System.Data.ParameterDirection.Input, Content_Bytes),
                };
                return this.ExecuteNonQueryAsync(procedure, parameters);
            }

            /// <summary>
			/// Wraps the CreateOrUpdateRaftVariable stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			/// <param name="Raft_Id">Nullable parameter (type length 0).</param>
			/// <param name="Variable_Name">Nullable parameter (type length 50).</param>
			/// <param name="ValueType_Code">Nullable parameter (type length 1).</param>
			/// <param name="Variable_Value">Nullable parameter (type length -1).</param>
			public void Rafts_CreateOrUpdateRaftVariable(int? Raft_Id, string Variable_Name, string ValueType_Code, string Variable_Value)
            {
                var procedure = "Rafts_CreateOrUpdateRaftVariable";
                var parameters = new GenericDbParameter[]
                {
					new GenericDbParameter("@Raft_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Raft_Id),
					new GenericDbParameter("@Variable_Name", System.Data.DbType.AnsiString, 50, System.Data.ParameterDirection.Input, Variable_Name),
					new GenericDbParameter("@ValueType_Code", System.Data.DbType.AnsiStringFixedLength, 1, System.Data.ParameterDirection.Input, ValueType_Code),
					new GenericDbParameter("@Variable_Value", System.Data.DbType.String, -1, System.Data.ParameterDirection.Input, Variable_Value),
                };
                this.ExecuteNonQuery(procedure, parameters);
            }
            /// <summary>
			/// Wraps the CreateOrUpdateRaftVariable stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			/// <param name="Raft_Id">Nullable parameter (type length 0).</param>
			/// <param name="Variable_Name">Nullable parameter (type length 50).</param>
			/// <param name="ValueType_Code">Nullable parameter (type length 1).</param>
			/// <param name="Variable_Value">Nullable parameter (type length -1).</param>
			public System.Threading.Tasks.Task Rafts_CreateOrUpdateRaftVariableAsync(int? Raft_Id, string Variable_Name, string ValueType_Code, string Variable_Value)
            {
                var procedure = "Rafts_CreateOrUpdateRaftVariable";
                var parameters = new GenericDbParameter[]
                {
					new GenericDbParameter("@Raft_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Raft_Id),
					new GenericDbParameter("@Variable_Name", System.Data.DbType.AnsiString, 50, System.Data.ParameterDirection.Input, Variable_Name),
					new GenericDbParameter("@ValueType_Code", System.Data.DbType.AnsiStringFixedLength, 1, System.Data.ParameterDirection.Input, ValueType_Code),
					new GenericDbParameter("@Variable_Value", System.Data.DbType.String, -1, System.Data.ParameterDirection.Input, Variable_Value),
                };
                return this.ExecuteNonQueryAsync(procedure, parameters);
            }

            /// <summary>
			/// Wraps the DeleteRaft stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			/// <param name="Raft_Id">Nullable parameter (type length 0).</param>
			public void Rafts_DeleteRaft(int? Raft_Id)
            {
                var procedure = "Rafts_DeleteRaft";
                var parameters = new GenericDbParameter[]
                {
					new GenericDbParameter("@Raft_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Raft_Id),
                };
                this.ExecuteNonQuery(procedure, parameters);
            }
            /// <summary>
			/// Wraps the DeleteRaft stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			/// <param name="Raft_Id">Nullable parameter (type length 0).</param>
			public System.Threading.Tasks.Task Rafts_DeleteRaftAsync(int? Raft_Id)
            {
                var procedure = "Rafts_DeleteRaft";
                var parameters = new GenericDbParameter[]
                {
					new GenericDbParameter("@Raft_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Raft_Id),
                };
                return this.ExecuteNonQueryAsync(procedure, parameters);
            }

            /// <summary>
			/// Wraps the GetOrDeleteLegacyContent stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			/// <param name="Raft_Id">Nullable parameter (type length 0).</param>
			/// <param name="Delete_Indicator">Nullable parameter (type length 1).</param>
			/// <param name="Content_Bytes">Nullable parameter (type length -1).</param>
			public byte[] Rafts_GetOrDeleteLegacyContent(int? Raft_Id, YNIndicator? Delete_Indicator = null, byte[] Content_Bytes = null)
            {
                var procedure = "Rafts_GetOrDeleteLegacyContent";
                var parameters = new GenericDbParameter[]
                {
					new GenericDbParameter("@Raft_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Raft_Id),
					new GenericDbParameter("@Delete_Indicator", System.Data.DbType.AnsiStringFixedLength, 1, System.Data.ParameterDirection.Input, Delete_Indicator.HasValue? Delete_Indicator.ToString() : null),
					new GenericDbParameter("@Content_Bytes", System.Data.DbType.Binary, -1, System.Data.ParameterDirection.InputOutput, Content_Bytes),
                };
                this.ExecuteNonQuery(procedure, parameters);
                return parameters[2].Value == DBNull.Value ? null : (byte[])parameters[2].Value;
            }
            /// <summary>
			/// Wraps the GetOrDeleteLegacyContent stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			/// <param name="Raft_Id">Nullable parameter (type length 0).</param>
			/// <param name="Delete_Indicator">Nullable parameter (type length 1).</param>
			/// <param name="Content_Bytes">Nullable parameter (type length -1).</param>
			public System.Threading.Tasks.Task<byte[]> Rafts_GetOrDeleteLegacyContentAsync(int? Raft_Id, YNIndicator? Delete_Indicator = null, byte[] Content_Bytes = null)
            {
                var procedure = "Rafts_GetOrDeleteLegacyContent";
                var parameters = new GenericDbParameter[]
                {
					new GenericDbParameter("@Raft_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Raft_Id),
					new GenericDbParameter("@Delete_Indicator", System.Data.DbType.AnsiStringFixedLength, 1, System.Data.ParameterDirection.Input, Delete_Indicator.HasValue? Delete_Indicator.ToString() : null),
					new GenericDbParameter("@Content_Bytes", System.Data.DbType.Binary, -1, System.Data.ParameterDirection.InputOutput, Content_Bytes),
                };
                return this.ExecuteScalarAsync<byte[]>(procedure, parameters, outputParameter: 2);
            }

            /// <summary>
			/// Wraps the GetRaft stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			/// <param name="Raft_Id">Nullable parameter (type length 0).</param>
			public Tables.Rafts Rafts_GetRaft(int? Raft_Id)
            {
                var procedure = "Rafts_GetRaft";
                var parameters = new GenericDbParameter[]
                {
					new GenericDbParameter("@Raft_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Raft_Id),
                };
                return this.EnumerateTable<Tables.Rafts>(procedure, parameters).FirstOrDefault();
            }
            /// <summary>
			/// Wraps the GetRaft stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			/// <param name="Raft_Id">Nullable parameter (type length 0).</param>
			public async System.Threading.Tasks.Task<Tables.Rafts> Rafts_GetRaftAsync(int? Raft_Id)
            {
                var procedure = "Rafts_GetRaft";
                var parameters = new GenericDbParameter[]
                {
					new GenericDbParameter("@Raft_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Raft_Id),
                };
                return (await this.ExecuteTableAsync<Tables.Rafts>(procedure, parameters).ConfigureAwait(false)).FirstOrDefault();
            }

            /// <summary>
			/// Wraps the GetRaftItem stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			/// <param name="Raft_Id">Nullable parameter (type length 0).</param>
			/// <param name="RaftItemType_Code">Nullable parameter (type length 1).</param>
			/// <param name="RaftItem_Name">Nullable parameter (type length 200).</param>
			public Tables.RaftItems Rafts_GetRaftItem(int? Raft_Id, string RaftItemType_Code, string RaftItem_Name)
            {
                var procedure = "Rafts_GetRaftItem";
                var parameters = new GenericDbParameter[]
                {
					new GenericDbParameter("@Raft_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Raft_Id),
					new GenericDbParameter("@RaftItemType_Code", System.Data.DbType.AnsiStringFixedLength, 1, System.Data.ParameterDirection.Input, RaftItemType_Code),
					new GenericDbParameter("@RaftItem_Name", System.Data.DbType.AnsiString, 200, System.Data.ParameterDirection.Input, RaftItem_Name),
                };
                return this.EnumerateTable<Tables.RaftItems>(procedure, parameters).FirstOrDefault();
            }
            /// <summary>
			/// Wraps the GetRaftItem stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			/// <param name="Raft_Id">Nullable parameter (type length 0).</param>
			/// <param name="RaftItemType_Code">Nullable parameter (type length 1).</param>
			/// <param name="RaftItem_Name">Nullable parameter (type length 200).</param>
			public async System.Threading.Tasks.Task<Tables.RaftItems> Rafts_GetRaftItemAsync(int? Raft_Id, string RaftItemType_Code, string RaftItem_Name)
            {
                var procedure = "Rafts_GetRaftItem";
                var parameters = new GenericDbParameter[]
                {
					new GenericDbParameter("@Raft_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Raft_Id),
					new GenericDbParameter("@RaftItemType_Code", System.Data.DbType.AnsiStringFixedLength, 1, System.Data.ParameterDirection.Input, RaftItemType_Code),
					new GenericDbParameter("@RaftItem_Name", System.Data.DbType.AnsiString, 200, System.Data.ParameterDirection.Input, RaftItem_Name),
                };
                return (await this.ExecuteTableAsync<Tables.RaftItems>(procedure, parameters).ConfigureAwait(false)).FirstOrDefault();
            }

            /// <summary>
			/// Wraps the GetRaftItems stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			/// <param name="Raft_Id">Nullable parameter (type length 0).</param>
			/// <param name="RaftItemType_Code">Nullable parameter (type length 1).</param>
			public IEnumerable<Tables.RaftItems_Slim> Rafts_GetRaftItems(int? Raft_Id, string RaftItemType_Code = null)
            {
                var procedure = "Rafts_GetRaftItems";
                var parameters = new GenericDbParameter[]
                {
					new GenericDbParameter("@Raft_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Raft_Id),
					new GenericDbParameter("@RaftItemType_Code", System.Data.DbType.AnsiStringFixedLength, 1, System.Data.ParameterDirection.Input, RaftItemType_Code),
                };

                return this.EnumerateTable<Tables.RaftItems_Slim>(procedure, parameters);
            }
            /// <summary>
			/// Wraps the GetRaftItems stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			/// <param name="Raft_Id">Nullable parameter (type length 0).</param>
			/// <param name="RaftItemType_Code">Nullable parameter (type length 1).</param>
			public System.Threading.Tasks.Task<global::System.Collections.Generic.IList<Tables.RaftItems_Slim>> Rafts_GetRaftItemsAsync(int? Raft_Id, string RaftItemType_Code = null)
            {
                var procedure = "Rafts_GetRaftItems";
                var parameters = new GenericDbParameter[]
                {
					new GenericDbParameter("@Raft_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Raft_Id),
					new GenericDbParameter("@RaftItemType_Code", System.Data.DbType.AnsiStringFixedLength, 1, System.Data.ParameterDirection.Input, RaftItemType_Code),
                };

                return this.ExecuteTableAsync<Tables.RaftItems_Slim>(procedure, parameters);
            }

            /// <summary>
			/// Wraps the GetRafts stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			public IEnumerable<Tables.Rafts> Rafts_GetRafts()
            {
                var procedure = "Rafts_GetRafts";
                var parameters = new GenericDbParameter[]
                {
                };

                return this.EnumerateTable<Tables.Rafts>(procedure, parameters);
            }
            /// <summary>
			/// Wraps the GetRafts stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			public System.Threading.Tasks.Task<global::System.Collections.Generic.IList<Tables.Rafts>> Rafts_GetRaftsAsync()
            {
                var procedure = "Rafts_GetRafts";
                var parameters = new GenericDbParameter[]
                {
                };

                return this.ExecuteTableAsync<Tables.Rafts>(procedure, parameters);
            }

            /// <summary>
			/// Wraps the GetRaftVariables stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			/// <param name="Raft_Id">Nullable parameter (type length 0).</param>
			public IEnumerable<Tables.RaftVariables> Rafts_GetRaftVariables(int? Raft_Id)
            {
                var procedure = "Rafts_GetRaftVariables";
                var parameters = new GenericDbParameter[]
                {
					new GenericDbParameter("@Raft_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Raft_Id),
                };

                return this.EnumerateTable<Tables.RaftVariables>(procedure, parameters);
            }
            /// <summary>
			/// Wraps the GetRaftVariables stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			/// <param name="Raft_Id">Nullable parameter (type length 0).</param>
			public System.Threading.Tasks.Task<global::System.Collections.Generic.IList<Tables.RaftVariables>> Rafts_GetRaftVariablesAsync(int? Raft_Id)
            {
                var procedure = "Rafts_GetRaftVariables";
                var parameters = new GenericDbParameter[]
                {
					new GenericDbParameter("@Raft_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Raft_Id),
                };

                return this.ExecuteTableAsync<Tables.RaftVariables>(procedure, parameters);
            }

            /// <summary>
			/// Wraps the CreateOrUpdateSchedule stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			/// <param name="Schedule_Name">Nullable parameter (type length 50).</param>
			/// <param name="Schedule_Configuration">Nullable parameter (type length 0).</param>
			/// <param name="Active_Indicator">Nullable parameter (type length 1).</param>
			/// <param name="Schedule_Id">Nullable parameter (type length 0).</param>
			public int? Schedules_CreateOrUpdateSchedule(string Schedule_Name, string Schedule_Configuration, YNIndicator? Active_Indicator, int? Schedule_Id = null)
            {
                var procedure = "Schedules_CreateOrUpdateSchedule";
                var parameters = new GenericDbParameter[]
                {
					new GenericDbParameter("@Schedule_Name", System.Data.DbType.String, 50, System.Data.ParameterDirection.Input, Schedule_Name),
					new GenericDbParameter("@Schedule_Configuration", System.Data.DbType.Xml, 0, System.Data.ParameterDirection.Input, Schedule_Configuration),
					new GenericDbParameter("@Active_Indicator", System.Data.DbType.AnsiStringFixedLength, 1, System.Data.ParameterDirection.Input, Active_Indicator.HasValue? Active_Indicator.ToString() : null),
					new GenericDbParameter("@Schedule_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.InputOutput, Schedule_Id),
                };
                this.ExecuteNonQuery(procedure, parameters);
                return parameters[3].Value == DBNull.Value ? default(int?) : (int?)parameters[3].Value;
            }
            /// <summary>
			/// Wraps the CreateOrUpdateSchedule stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			/// <param name="Schedule_Name">Nullable parameter (type length 50).</param>
			/// <param name="Schedule_Configuration">Nullable parameter (type length 0).</param>
			/// <param name="Active_Indicator">Nullable parameter (type length 1).</param>
			/// <param name="Schedule_Id">Nullable parameter (type length 0).</param>
			public System.Threading.Tasks.Task<int?> Schedules_CreateOrUpdateScheduleAsync(string Schedule_Name, string Schedule_Configuration, YNIndicator? Active_Indicator, int? Schedule_Id = null)
            {
                var procedure = "Schedules_CreateOrUpdateSchedule";
                var parameters = new GenericDbParameter[]
                {
					new GenericDbParameter("@Schedule_Name", System.Data.DbType.String, 50, System.Data.ParameterDirection.Input, Schedule_Name),
					new GenericDbParameter("@Schedule_Configuration", System.Data.DbType.Xml, 0, System.Data.ParameterDirection.Input, Schedule_Configuration),
					new GenericDbParameter("@Active_Indicator", System.Data.DbType.AnsiStringFixedLength, 1, System.Data.ParameterDirection.Input, Active_Indicator.HasValue? Active_Indicator.ToString() : null),
					new GenericDbParameter("@Schedule_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.InputOutput, Schedule_Id),
                };
                return this.ExecuteScalarAsync<int?>(procedure, parameters, outputParameter: 3);
            }

            /// <summary>
			/// Wraps the DeleteSchedule stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			/// <param name="Schedule_Id">Nullable parameter (type length 0).</param>
			public void Schedules_DeleteSchedule(int? Schedule_Id)
            {
                var procedure = "Schedules_DeleteSchedule";
                var parameters = new GenericDbParameter[]
                {
					new GenericDbParameter("@Schedule_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Schedule_Id),
                };
                this.ExecuteNonQuery(procedure, parameters);
            }
            /// <summary>
			/// Wraps the DeleteSchedule stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			/// <param name="Schedule_Id">Nullable parameter (type length 0).</param>
			public System.Threading.Tasks.Task Schedules_DeleteScheduleAsync(int? Schedule_Id)
            {
                var procedure = "Schedules_DeleteSchedule";
                var parameters = new GenericDbParameter[]
                {
					new GenericDbParameter("@Schedule_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Schedule_Id),
                };
                return this.ExecuteNonQueryAsync(procedure, parameters);
            }

            /// <summary>
			/// Wraps the GetSchedule stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			/// <param name="Schedule_Id">Nullable parameter (type length 0).</param>
			public Tables.Schedules_Extended Schedules_GetSchedule(int? Schedule_Id)
            {
                var procedure = "Schedules_GetSchedule";
                var parameters = new GenericDbParameter[]
                {
					new GenericDbParameter("@Schedule_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Schedule_Id),
                };
                return this.EnumerateTable<Tables.Schedules_Extended>(procedure, parameters).FirstOrDefault();
            }
            /// <summary>
			/// Wraps the GetSchedule stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			/// <param name="Schedule_Id">Nullable parameter (type length 0).</param>
			public async System.Threading.Tasks.Task<Tables.Schedules_Extended> Schedules_GetScheduleAsync(int? Schedule_Id)
            {
                var procedure = "Schedules_GetSchedule";
                var parameters = new GenericDbParameter[]
                {
					new GenericDbParameter("@Schedule_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Schedule_Id),
                };
                return (await this.ExecuteTableAsync<Tables.Schedules_Extended>(procedure, parameters).ConfigureAwait(false)).FirstOrDefault();
            }

            /// <summary>
			/// Wraps the GetSchedules stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			/// <param name="IncludeInactive_Indicator">Nullable parameter (type length 1).</param>
			public IEnumerable<Tables.Schedules_Extended> Schedules_GetSchedules(YNIndicator? IncludeInactive_Indicator)
            {
                var procedure = "Schedules_GetSchedules";
                var parameters = new GenericDbParameter[]
                {
					new GenericDbParameter("@IncludeInactive_Indicator", System.Data.DbType.AnsiStringFixedLength, 1, System.Data.ParameterDirection.Input, IncludeInactive_Indicator.HasValue? IncludeInactive_Indicator.ToString() : null),
                };

                return this.EnumerateTable<Tables.Schedules_Extended>(procedure, parameters);
            }
            /// <summary>
			/// Wraps the GetSchedules stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			/// <param name="IncludeInactive_Indicator">Nullable parameter (type length 1).</param>
			public System.Threading.Tasks.Task<global::System.Collections.Generic.IList<Tables.Schedules_Extended>> Schedules_GetSchedulesAsync(YNIndicator? IncludeInactive_Indicator)
            {
                var procedure = "Schedules_GetSchedules";
                var parameters = new GenericDbParameter[]
                {
					new GenericDbParameter("@IncludeInactive_Indicator", System.Data.DbType.AnsiStringFixedLength, 1, System.Data.ParameterDirection.Input, IncludeInactive_Indicator.HasValue? IncludeInactive_Indicator.ToString() : null),
                };

                return this.ExecuteTableAsync<Tables.Schedules_Extended>(procedure, parameters);
            }

            /// <summary>
			/// Wraps the AddPrivilege stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			/// <param name="Privilege_Id">Nullable parameter (type length 0).</param>
			/// <param name="UserDirectory_Id">Nullable parameter (type length 0).</param>
			/// <param name="Principal_Name">Nullable parameter (type length 255).</param>
			/// <param name="PrincipalType_Code">Nullable parameter (type length 1).</param>
			/// <param name="Role_Id">Nullable parameter (type length 0).</param>
			/// <param name="Environment_Id">Nullable parameter (type length 0).</param>
			/// <param name="PrivilegeType_Code">Nullable parameter (type length 1).</param>
			public int? Security_AddPrivilege(int? Privilege_Id, int? UserDirectory_Id, string Principal_Name, string PrincipalType_Code, int? Role_Id, int? Environment_Id, string PrivilegeType_Code)
            {
                var procedure = "Security_AddPrivilege";
                var parameters = new GenericDbParameter[]
                {
					new GenericDbParameter("@Privilege_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.InputOutput, Privilege_Id),
					new GenericDbParameter("@UserDirectory_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, UserDirectory_Id),
					new GenericDbParameter("@Principal_Name", System.Data.DbType.String, 255, System.Data.ParameterDirection.Input, Principal_Name),
					new GenericDbParameter("@PrincipalType_Code", System.Data.DbType.AnsiStringFixedLength, 1, System.Data.ParameterDirection.Input, PrincipalType_Code),
					new GenericDbParameter("@Role_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Role_Id),
					new GenericDbParameter("@Environment_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Environment_Id),
					new GenericDbParameter("@PrivilegeType_Code", System.Data.DbType.AnsiStringFixedLength, 1, System.Data.ParameterDirection.Input, PrivilegeType_Code),
                };
                this.ExecuteNonQuery(procedure, parameters);
                return parameters[0].Value == DBNull.Value ? default(int?) : (int?)parameters[0].Value;
            }
            /// <summary>
			/// Wraps the AddPrivilege stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			/// <param name="Privilege_Id">Nullable parameter (type length 0).</param>
			/// <param name="UserDirectory_Id">Nullable parameter (type length 0).</param>
			/// <param name="Principal_Name">Nullable parameter (type length 255).</param>
			/// <param name="PrincipalType_Code">Nullable parameter (type length 1).</param>
			/// <param name="Role_Id">Nullable parameter (type length 0).</param>
			/// <param name="Environment_Id">Nullable parameter (type length 0).</param>
			/// <param name="PrivilegeType_Code">Nullable parameter (type length 1).</param>
			public System.Threading.Tasks.Task<int?> Security_AddPrivilegeAsync(int? Privilege_Id, int? UserDirectory_Id, string Principal_Name, string PrincipalType_Code, int? Role_Id, int? Environment_Id, string PrivilegeType_Code)
            {
                var procedure = "Security_AddPrivilege";
                var parameters = new GenericDbParameter[]
                {
					new GenericDbParameter("@Privilege_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.InputOutput, Privilege_Id),
					new GenericDbParameter("@UserDirectory_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, UserDirectory_Id),
					new GenericDbParameter("@Principal_Name", System.Data.DbType.String, 255, System.Data.ParameterDirection.Input, Principal_Name),
					new GenericDbParameter("@PrincipalType_Code", System.Data.DbType.AnsiStringFixedLength, 1, System.Data.ParameterDirection.Input, PrincipalType_Code),
					new GenericDbParameter("@Role_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Role_Id),
					new GenericDbParameter("@Environment_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Environment_Id),
					new GenericDbParameter("@PrivilegeType_Code", System.Data.DbType.AnsiStringFixedLength, 1, System.Data.ParameterDirection.Input, PrivilegeType_Code),
                };
                return this.ExecuteScalarAsync<int?>(procedure, parameters, outputParameter: 0);
            }

            /// <summary>
			/// Wraps the CreateOrUpdateRole stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			/// <param name="Role_Id">Nullable parameter (type length 0).</param>
			/// <param name="Role_Name">Nullable parameter (type length 50).</param>
			/// <param name="Role_Description">Nullable parameter (type length -1).</param>
			/// <param name="Tasks_Csv">Nullable parameter (type length -1).</param>
			public int? Security_CreateOrUpdateRole(int? Role_Id, string Role_Name, string Role_Description, string Tasks_Csv)
            {
                var procedure = "Security_CreateOrUpdateRole";
                var parameters = new GenericDbParameter[]
                {
					new GenericDbParameter("@Role_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.InputOutput, Role_Id),
					new GenericDbParameter("@Role_Name", System.Data.DbType.String, 50, System.Data.ParameterDirection.Input, Role_Name),
					new GenericDbParameter("@Role_Description", System.Data.DbType.String, -1, System.Data.ParameterDirection.Input, Role_Description),
					new GenericDbParameter("@Tasks_Csv", System.Data.DbType.AnsiString, -1, System.Data.ParameterDirection.Input, Tasks_Csv),
                };
                this.ExecuteNonQuery(procedure, parameters);
                return parameters[0].Value == DBNull.Value ? default(int?) : (int?)parameters[0].Value;
            }
            /// <summary>
			/// Wraps the CreateOrUpdateRole stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			/// <param name="Role_Id">Nullable parameter (type length 0).</param>
			/// <param name="Role_Name">Nullable parameter (type length 50).</param>
			/// <param name="Role_Description">Nullable parameter (type length -1).</param>
			/// <param name="Tasks_Csv">Nullable parameter (type length -1).</param>
			public System.Threading.Tasks.Task<int?> Security_CreateOrUpdateRoleAsync(int? Role_Id, string Role_Name, string Role_Description, string Tasks_Csv)
            {
                var procedure = "Security_CreateOrUpdateRole";
                var parameters = new GenericDbParameter[]
                {
					new GenericDbParameter("@Role_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.InputOutput, Role_Id),
					new GenericDbParameter("@Role_Name", System.Data.DbType.String, 50, System.Data.ParameterDirection.Input, Role_Name),
					new GenericDbParameter("@Role_Description", System.Data.DbType.String, -1, System.Data.ParameterDirection.Input, Role_Description),
					new GenericDbParameter("@Tasks_Csv", System.Data.DbType.AnsiString, -1, System.Data.ParameterDirection.Input, Tasks_Csv),
                };
                return this.ExecuteScalarAsync<int?>(procedure, parameters, outputParameter: 0);
            }

            /// <summary>
			/// Wraps the DeleteRole stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			/// <param name="Role_Id">Nullable parameter (type length 0).</param>
			public void Security_DeleteRole(int? Role_Id)
            {
                var procedure = "Security_DeleteRole";
                var parameters = new GenericDbParameter[]
                {
					new GenericDbParameter("@Role_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Role_Id),
                };
                this.ExecuteNonQuery(procedure, parameters);
            }
            /// <summary>
			/// Wraps the DeleteRole stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			/// <param name="Role_Id">Nullable parameter (type length 0).</param>
			public System.Threading.Tasks.Task Security_DeleteRoleAsync(int? Role_Id)
            {
                var procedure = "Security_DeleteRole";
                var parameters = new GenericDbParameter[]
                {
					new GenericDbParameter("@Role_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input, Role_Id),
                };
                return this.ExecuteNonQueryAsync(procedure, parameters);
            }

            /// <summary>
			/// Wraps the GetOrAddAnonymousRole stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			/// <param name="Tasks_Csv">Nullable parameter (type length -1).</param>
			/// <param name="Role_Id">Nullable parameter (type length 0).</param>
			public int? Security_GetOrAddAnonymousRole(string Tasks_Csv, int? Role_Id = null)
            {
                var procedure = "Security_GetOrAddAnonymousRole";
                var parameters = new GenericDbParameter[]
                {
					new GenericDbParameter("@Tasks_Csv", System.Data.DbType.AnsiString, -1, System.Data.ParameterDirection.Input, Tasks_Csv),
					new GenericDbParameter("@Role_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.InputOutput, Role_Id),
                };
                this.ExecuteNonQuery(procedure, parameters);
                return parameters[1].Value == DBNull.Value ? default(int?) : (int?)parameters[1].Value;
            }
            /// <summary>
			/// Wraps the GetOrAddAnonymousRole stored procedure.
			/// This method does not check any authorization.
			/// </summary>
			/// <param name="Tasks_Csv">Nullable parameter (type length -1).</param>
			/// <param name="Role_Id">Nullable parameter (type length 0).</param>
			public System.Threading.Tasks.Task<int?> Security_GetOrAddAnonymousRoleAsync(string Tasks_Csv, int? Role_Id = null)
            {
                var procedure = "Security_GetOrAddAnonymousRole";
                var parameters = new GenericDbParameter[]
                {
					new GenericDbParameter("@Tasks_Csv", System.Data.DbType.AnsiString, -1, System.Data.ParameterDirection.Input, Tasks_Csv),
					new GenericDbParameter("@Role_Id", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.InputOutput, Role_Id),
                };
                return this.ExecuteScalarAsync<int?>(procedure, parameters, outputParameter: 1);
            }
        }
    }
}
