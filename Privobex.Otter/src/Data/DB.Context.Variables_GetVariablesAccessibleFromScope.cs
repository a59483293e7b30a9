using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Threading.Tasks;
using Privobex.Data;

namespace Privobex.Otter.Data
{
    public static partial class DB
    {
        public sealed partial class Context : OtterDatabaseContext
        {
            /// <summary>
            /// Invokes the Variables_GetVariablesAccessibleFromScope stored procedure.
            /// </summary>
            /// <param name="Server_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="Environment_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="ServerRole_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="Job_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="Host_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="Variable_Name">An instance of the <see cref="T:System.String"/> type. This parameter corresponds to a Database parameter with the return type "Name", the database type "AnsiString", the directionality "Input" and the size "50".</param>
            /// <param name="ExpandRolesAndEnvironments_Indicator">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:Privobex.Data.YNIndicator"/>. This parameter corresponds to a Database parameter with the return type "Indicator", the database type "AnsiStringFixedLength", the directionality "Input" and the size "1".</param>
            /// <param name="IncludeSystemVariables_Indicator">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:Privobex.Data.YNIndicator"/>. This parameter corresponds to a Database parameter with the return type "Indicator", the database type "AnsiStringFixedLength", the directionality "Input" and the size "1".</param>
            /// <returns>An enumeration of <see cref="T:Privobex.Otter.Data.Tables.Variables"/> instances.</returns>
            public IEnumerable<Data.Tables.Variables> Variables_GetVariablesAccessibleFromScope(int? Server_Id = null, int? Environment_Id = null, int? ServerRole_Id = null, int? Job_Id = null, int? Host_Id = null, string Variable_Name = null, YNIndicator? ExpandRolesAndEnvironments_Indicator = null, YNIndicator? IncludeSystemVariables_Indicator = null)
            {
                var parameters = new GenericDbParameter[8];
                parameters[0] = new GenericDbParameter("@Server_Id", DbType.Int32, 0, ParameterDirection.Input, Server_Id);
                parameters[1] = new GenericDbParameter("@Environment_Id", DbType.Int32, 0, ParameterDirection.Input, Environment_Id);
                parameters[2] = new GenericDbParameter("@ServerRole_Id", DbType.Int32, 0, ParameterDirection.Input, ServerRole_Id);
                parameters[3] = new GenericDbParameter("@Job_Id", DbType.Int32, 0, ParameterDirection.Input, Job_Id);
                parameters[4] = new GenericDbParameter("@Host_Id", DbType.Int32, 0, ParameterDirection.Input, Host_Id);
                parameters[5] = new GenericDbParameter("@Variable_Name", DbType.AnsiString, 50, ParameterDirection.Input, Variable_Name);
                parameters[6] = new GenericDbParameter("@ExpandRolesAndEnvironments_Indicator", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, ExpandRolesAndEnvironments_Indicator?.ToString());
                parameters[7] = new GenericDbParameter("@IncludeSystemVariables_Indicator", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, IncludeSystemVariables_Indicator?.ToString());
                return this.EnumerateTable<Tables.Variables>("Variables_GetVariablesAccessibleFromScope", parameters);
            }

            /// <summary>
            /// Invokes the Variables_GetVariablesAccessibleFromScope stored procedure.
            /// </summary>
            /// <param name="Server_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="Environment_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="ServerRole_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="Job_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="Host_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="Variable_Name">An instance of the <see cref="T:System.String"/> type. This parameter corresponds to a Database parameter with the return type "Name", the database type "AnsiString", the directionality "Input" and the size "50".</param>
            /// <param name="ExpandRolesAndEnvironments_Indicator">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:Privobex.Data.YNIndicator"/>. This parameter corresponds to a Database parameter with the return type "Indicator", the database type "AnsiStringFixedLength", the directionality "Input" and the size "1".</param>
            /// <param name="IncludeSystemVariables_Indicator">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:Privobex.Data.YNIndicator"/>. This parameter corresponds to a Database parameter with the return type "Indicator", the database type "AnsiStringFixedLength", the directionality "Input" and the size "1".</param>
            /// <returns>An enumeration of <see cref="T:Privobex.Otter.Data.Tables.Variables"/> instances.</returns>
            [Obsolete(ShimMessage, true)]
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public IEnumerable<Data.Tables.Variables> Variables_GetVariablesAccessibleFromScope(int? Server_Id = null, int? Environment_Id = null, int? ServerRole_Id = null, int? Job_Id = null, int? Host_Id = null, string Variable_Name = null, YNIndicator? ExpandRolesAndEnvironments_Indicator = null)
            {
                return this.Variables_GetVariablesAccessibleFromScope(Server_Id: Server_Id, Environment_Id: Environment_Id, ServerRole_Id: ServerRole_Id, Job_Id: Job_Id, Host_Id: Host_Id, Variable_Name: Variable_Name, ExpandRolesAndEnvironments_Indicator: ExpandRolesAndEnvironments_Indicator, IncludeSystemVariables_Indicator: null);
            }

            /// <summary>Invokes the Variables_GetVariablesAccessibleFromScope stored procedure asynchronously.</summary>
            /// <param name="Server_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="Environment_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="ServerRole_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="Job_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="Host_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="Variable_Name">An instance of the <see cref="T:System.String"/> type. This parameter corresponds to a Database parameter with the return type "Name", the database type "AnsiString", the directionality "Input" and the size "50".</param>
            /// <param name="ExpandRolesAndEnvironments_Indicator">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:Privobex.Data.YNIndicator"/>. This parameter corresponds to a Database parameter with the return type "Indicator", the database type "AnsiStringFixedLength", the directionality "Input" and the size "1".</param>
            /// <param name="IncludeSystemVariables_Indicator">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:Privobex.Data.YNIndicator"/>. This parameter corresponds to a Database parameter with the return type "Indicator", the database type "AnsiStringFixedLength", the directionality "Input" and the size "1".</param>
            /// <returns>A <see cref="T:System.Threading.Tasks.Task`1"/> representing the asynchronous operation. This task will receive a result of <see cref="T:System.Collections.Generic.IEnumerable`1"/> where <see cref="T:System.Collections.Generic.T"/> is <see cref="T:Privobex.Otter.Data.Tables.Variables"/>.</returns>
            public Task<IList<Data.Tables.Variables>> Variables_GetVariablesAccessibleFromScopeAsync(int? Server_Id = null, int? Environment_Id = null, int? ServerRole_Id = null, int? Job_Id = null, int? Host_Id = null, string Variable_Name = null, YNIndicator? ExpandRolesAndEnvironments_Indicator = null, YNIndicator? IncludeSystemVariables_Indicator = null)
            {
                var parameters = new GenericDbParameter[8];
                parameters[0] = new GenericDbParameter("@Server_Id", DbType.Int32, 0, ParameterDirection.Input, Server_Id);
                parameters[1] = new GenericDbParameter("@Environment_Id", DbType.Int32, 0, ParameterDirection.Input, Environment_Id);
                parameters[2] = new GenericDbParameter("@ServerRole_Id", DbType.Int32, 0, ParameterDirection.Input, ServerRole_Id);
                parameters[3] = new GenericDbParameter("@Job_Id", DbType.Int32, 0, ParameterDirection.Input, Job_Id);
                parameters[4] = new GenericDbParameter("@Host_Id", DbType.Int32, 0, ParameterDirection.Input, Host_Id);
                parameters[5] = new GenericDbParameter("@Variable_Name", DbType.AnsiString, 50, ParameterDirection.Input, Variable_Name);
                parameters[6] = new GenericDbParameter("@ExpandRolesAndEnvironments_Indicator", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, ExpandRolesAndEnvironments_Indicator?.ToString());
                parameters[7] = new GenericDbParameter("@IncludeSystemVariables_Indicator", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, IncludeSystemVariables_Indicator?.ToString());
                return this.ExecuteTableAsync<Tables.Variables>("Variables_GetVariablesAccessibleFromScope", parameters);
            }

            /// <summary>Invokes the Variables_GetVariablesAccessibleFromScope stored procedure asynchronously.</summary>
            /// <param name="Server_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="Environment_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="ServerRole_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="Job_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="Host_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="Variable_Name">An instance of the <see cref="T:System.String"/> type. This parameter corresponds to a Database parameter with the return type "Name", the database type "AnsiString", the directionality "Input" and the size "50".</param>
            /// <param name="ExpandRolesAndEnvironments_Indicator">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:Privobex.Data.YNIndicator"/>. This parameter corresponds to a Database parameter with the return type "Indicator", the database type "AnsiStringFixedLength", the directionality "Input" and the size "1".</param>
            /// <param name="IncludeSystemVariables_Indicator">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:Privobex.Data.YNIndicator"/>. This parameter corresponds to a Database parameter with the return type "Indicator", the database type "AnsiStringFixedLength", the directionality "Input" and the size "1".</param>
            /// <returns>A <see cref="T:System.Threading.Tasks.Task`1"/> representing the asynchronous operation. This task will receive a result of <see cref="T:System.Collections.Generic.IEnumerable`1"/> where <see cref="T:System.Collections.Generic.T"/> is <see cref="T:Privobex.Otter.Data.Tables.Variables"/>.</returns>
            [Obsolete(ShimMessage, true)]
            [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
            public Task<IList<Data.Tables.Variables>> Variables_GetVariablesAccessibleFromScopeAsync(int? Server_Id = null, int? Environment_Id = null, int? ServerRole_Id = null, int? Job_Id = null, int? Host_Id = null, string Variable_Name = null, YNIndicator? ExpandRolesAndEnvironments_Indicator = null)
            {
                return this.Variables_GetVariablesAccessibleFromScopeAsync(Server_Id: Server_Id, Environment_Id: Environment_Id, ServerRole_Id: ServerRole_Id, Job_Id: Job_Id, Host_Id: Host_Id, Variable_Name: Variable_Name, ExpandRolesAndEnvironments_Indicator: ExpandRolesAndEnvironments_Indicator, IncludeSystemVariables_Indicator: null);
            }
        }
    }
}
