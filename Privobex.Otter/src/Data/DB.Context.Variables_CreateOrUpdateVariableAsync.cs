using System;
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
            /// Invokes the Variables_CreateOrUpdateVariable stored procedure asynchronously.
            /// </summary>
            /// <param name="Variable_Name">An instance of the <see cref="T:System.String"/> type. This parameter corresponds to a Database parameter with the return type "Name", the database type "AnsiString", the directionality "Input" and the size "50".</param>
            /// <param name="ValueType_Code">An instance of the <see cref="T:System.String"/> type. This parameter corresponds to a Database parameter with the return type "Code", the database type "AnsiStringFixedLength", the directionality "Input" and the size "1".</param>
            /// <param name="Variable_Value">An instance of the <see cref="T:System.Byte[]"/> type. This parameter corresponds to a Database parameter with the return type "PropertyValue", the database type "Binary", the directionality "Input" and the size "-1".</param>
            /// <param name="Server_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="Environment_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="ServerRole_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="Job_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="Host_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="Sensitive_Indicator">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:Privobex.Data.YNIndicator"/>. This parameter corresponds to a Database parameter with the return type "Indicator", the database type "AnsiStringFixedLength", the directionality "Input" and the size "1".</param>
            /// <param name="EvaluateVariables_Indicator">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:Privobex.Data.YNIndicator"/>. This parameter corresponds to a Database parameter with the return type "Indicator", the database type "AnsiStringFixedLength", the directionality "Input" and the size "1".</param>
            /// <param name="Variable_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "InputOutput" and the size "0".</param>
            /// <returns>An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>.</returns>
            public Task<int?> Variables_CreateOrUpdateVariableAsync(string Variable_Name, string ValueType_Code, byte[] Variable_Value, int? Server_Id = null, int? Environment_Id = null, int? ServerRole_Id = null, int? Job_Id = null, int? Host_Id = null, YNIndicator? Sensitive_Indicator = null, YNIndicator? EvaluateVariables_Indicator = null, int? Variable_Id = null)
            {
                var parameters = new GenericDbParameter[11];
                parameters[0] = new GenericDbParameter("@Variable_Name", DbType.AnsiString, 50, ParameterDirection.Input, Variable_Name);
                parameters[1] = new GenericDbParameter("@ValueType_Code", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, ValueType_Code);
                parameters[2] = new GenericDbParameter("@Variable_Value", DbType.Binary, -1, ParameterDirection.Input, Variable_Value);
                parameters[3] = new GenericDbParameter("@Server_Id", DbType.Int32, 0, ParameterDirection.Input, Server_Id);
                parameters[4] = new GenericDbParameter("@Environment_Id", DbType.Int32, 0, ParameterDirection.Input, Environment_Id);
                parameters[5] = new GenericDbParameter("@ServerRole_Id", DbType.Int32, 0, ParameterDirection.Input, ServerRole_Id);
                parameters[6] = new GenericDbParameter("@Job_Id", DbType.Int32, 0, ParameterDirection.Input, Job_Id);
                parameters[7] = new GenericDbParameter("@Host_Id", DbType.Int32, 0, ParameterDirection.Input, Host_Id);
                parameters[8] = new GenericDbParameter("@Sensitive_Indicator", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, Sensitive_Indicator?.ToString());
                parameters[9] = new GenericDbParameter("@EvaluateVariables_Indicator", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, EvaluateVariables_Indicator?.ToString());
                parameters[10] = new GenericDbParameter("@Variable_Id", DbType.Int32, 0, ParameterDirection.InputOutput, Variable_Id);
                return this.ExecuteScalarAsync<int?>("Variables_CreateOrUpdateVariable", parameters, 10);
            }

            /// <summary>Invokes the Variables_CreateOrUpdateVariable stored procedure asynchronously.</summary>
            /// <param name="Variable_Name">An instance of the <see cref="T:System.String"/> type. This parameter corresponds to a Database parameter with the return type "Name", the database type "AnsiString", the directionality "Input" and the size "50".</param>
            /// <param name="ValueType_Code">An instance of the <see cref="T:System.String"/> type. This parameter corresponds to a Database parameter with the return type "Code", the database type "AnsiStringFixedLength", the directionality "Input" and the size "1".</param>
            /// <param name="Variable_Value">An instance of the <see cref="T:System.Byte[]"/> type. This parameter corresponds to a Database parameter with the return type "PropertyValue", the database type "Binary", the directionality "Input" and the size "-1".</param>
            /// <param name="Server_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="Environment_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="ServerRole_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="Job_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="Host_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="Sensitive_Indicator">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:Privobex.Data.YNIndicator"/>. This parameter corresponds to a Database parameter with the return type "Indicator", the database type "AnsiStringFixedLength", the directionality "Input" and the size "1".</param>
            /// <param name="EvaluateVariables_Indicator">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:Privobex.Data.YNIndicator"/>. This parameter corresponds to a Database parameter with the return type "Indicator", the database type "AnsiStringFixedLength", the directionality "Input" and the size "1".</param>
            /// <param name="Variable_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "InputOutput" and the size "0".</param>
            /// <returns>An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>.</returns>
            [Obsolete(ShimMessage, true)]
            [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
            public Task Variables_CreateOrUpdateVariableAsync(string Variable_Name, string ValueType_Code, byte[] Variable_Value, int? Server_Id = null, int? Environment_Id = null, int? ServerRole_Id = null, int? Job_Id = null, int? Host_Id = null, int? Variable_Id = null)
            {
                return this.Variables_CreateOrUpdateVariableAsync(Variable_Name: Variable_Name, ValueType_Code: ValueType_Code, Variable_Value: Variable_Value, Server_Id: Server_Id, Environment_Id: Environment_Id, ServerRole_Id: ServerRole_Id, Job_Id: Job_Id, Host_Id: Host_Id, Sensitive_Indicator: false, EvaluateVariables_Indicator: false, Variable_Id: Variable_Id);
            }
        }
    }
}
