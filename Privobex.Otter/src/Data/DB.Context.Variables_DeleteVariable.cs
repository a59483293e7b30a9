using System;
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
            /// Invokes the Variables_DeleteVariable stored procedure.
            /// </summary>
            /// <param name="Variable_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            public void Variables_DeleteVariable(int? Variable_Id)
            {
                var parameters = new GenericDbParameter[1];
                parameters[0] = new GenericDbParameter("@Variable_Id", DbType.Int32, 0, ParameterDirection.Input, Variable_Id);
                this.ExecuteNonQuery("Variables_DeleteVariable", parameters);
            }

            /// <summary>Invokes the Variables_DeleteVariable stored procedure asynchronously.</summary>
            /// <param name="Variable_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <returns>A <see cref="T:System.Threading.Tasks.Task"/> representing the asynchronous operation. This task will receive a result of null as the stored procedure does not define any return values.</returns>
            public Task Variables_DeleteVariableAsync(int? Variable_Id)
            {
                var parameters = new GenericDbParameter[1];
                parameters[0] = new GenericDbParameter("@Variable_Id", DbType.Int32, 0, ParameterDirection.Input, Variable_Id);
                return this.ExecuteNonQueryAsync("Variables_DeleteVariable", parameters);
            }
        }
    }
}
