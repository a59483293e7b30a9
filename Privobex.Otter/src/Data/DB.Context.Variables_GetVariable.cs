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
            /// <summary>
            /// Invokes the Variables_GetVariable stored procedure.
            /// </summary>
            /// <param name="Variable_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <returns>An enumeration of <see cref="T:Privobex.Otter.Data.Tables.Variables"/> instances.</returns>
            public Data.Tables.Variables Variables_GetVariable(int? Variable_Id)
            {
                var parameters = new GenericDbParameter[1];
                parameters[0] = new GenericDbParameter("@Variable_Id", DbType.Int32, 0, ParameterDirection.Input, Variable_Id);
                return this.EnumerateTable<Tables.Variables>("Variables_GetVariable", parameters).FirstOrDefault();
            }

            /// <summary>Invokes the Variables_GetVariable stored procedure asynchronously.</summary>
            /// <param name="Variable_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <returns>A <see cref="T:System.Threading.Tasks.Task`1"/> representing the asynchronous operation. This task will receive a result of <see cref="T:System.Collections.Generic.IEnumerable`1"/> where <see cref="T:System.Collections.Generic.T"/> is <see cref="T:Privobex.Otter.Data.Tables.Variables"/>.</returns>
            public async Task<Data.Tables.Variables> Variables_GetVariableAsync(int? Variable_Id)
            {
                var parameters = new GenericDbParameter[1];
                parameters[0] = new GenericDbParameter("@Variable_Id", DbType.Int32, 0, ParameterDirection.Input, Variable_Id);
                var result = await this.ExecuteTableAsync<Tables.Variables>("Variables_GetVariable", parameters).ConfigureAwait(false);
                return result.FirstOrDefault();
            }
        }
    }
}
