using System;
using System.Collections.Generic;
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
            /// Invokes the Variables_GetVariablesForScope stored procedure.
            /// </summary>
            /// <param name="Server_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="Environment_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="ServerRole_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="Job_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="Host_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <returns>An enumeration of <see cref="T:Privobex.Otter.Data.Tables.Variables"/> instances.</returns>
            public IEnumerable<Data.Tables.Variables> Variables_GetVariablesForScope(int? Server_Id = null, int? Environment_Id = null, int? ServerRole_Id = null, int? Job_Id = null, int? Host_Id = null)
            {
                var parameters = new GenericDbParameter[5];
                parameters[0] = new GenericDbParameter("@Server_Id", DbType.Int32, 0, ParameterDirection.Input, Server_Id);
                parameters[1] = new GenericDbParameter("@Environment_Id", DbType.Int32, 0, ParameterDirection.Input, Environment_Id);
                parameters[2] = new GenericDbParameter("@ServerRole_Id", DbType.Int32, 0, ParameterDirection.Input, ServerRole_Id);
                parameters[3] = new GenericDbParameter("@Job_Id", DbType.Int32, 0, ParameterDirection.Input, Job_Id);
                parameters[4] = new GenericDbParameter("@Host_Id", DbType.Int32, 0, ParameterDirection.Input, Host_Id);
                return this.EnumerateTable<Tables.Variables>("Variables_GetVariablesForScope", parameters);
            }

            /// <summary>Invokes the Variables_GetVariablesForScope stored procedure asynchronously.</summary>
            /// <param name="Server_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="Environment_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="ServerRole_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="Job_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="Host_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <returns>A <see cref="T:System.Threading.Tasks.Task`1"/> representing the asynchronous operation. This task will receive a result of <see cref="T:System.Collections.Generic.IEnumerable`1"/> where <see cref="T:System.Collections.Generic.T"/> is <see cref="T:Privobex.Otter.Data.Tables.Variables"/>.</returns>
            public Task<IList<Data.Tables.Variables>> Variables_GetVariablesForScopeAsync(int? Server_Id = null, int? Environment_Id = null, int? ServerRole_Id = null, int? Job_Id = null, int? Host_Id = null)
            {
                var parameters = new GenericDbParameter[5];
                parameters[0] = new GenericDbParameter("@Server_Id", DbType.Int32, 0, ParameterDirection.Input, Server_Id);
                parameters[1] = new GenericDbParameter("@Environment_Id", DbType.Int32, 0, ParameterDirection.Input, Environment_Id);
                parameters[2] = new GenericDbParameter("@ServerRole_Id", DbType.Int32, 0, ParameterDirection.Input, ServerRole_Id);
                parameters[3] = new GenericDbParameter("@Job_Id", DbType.Int32, 0, ParameterDirection.Input, Job_Id);
                parameters[4] = new GenericDbParameter("@Host_Id", DbType.Int32, 0, ParameterDirection.Input, Host_Id);
                return this.ExecuteTableAsync<Tables.Variables>("Variables_GetVariablesForScope", parameters);
            }
        }
    }
}
