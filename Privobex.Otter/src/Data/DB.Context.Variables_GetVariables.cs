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
            /// Invokes the Variables_GetVariables stored procedure.
            /// </summary>
            /// <param name="IncludeJobVariables_Indicator">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:Privobex.Data.YNIndicator"/>. This parameter corresponds to a Database parameter with the return type "Indicator", the database type "AnsiStringFixedLength", the directionality "Input" and the size "1".</param>
            /// <returns>An enumeration of <see cref="T:Privobex.Otter.Data.Tables.Variables"/> instances.</returns>
            public IEnumerable<Data.Tables.Variables> Variables_GetVariables(YNIndicator? IncludeJobVariables_Indicator = null)
            {
                var parameters = new GenericDbParameter[1];
                parameters[0] = new GenericDbParameter("@IncludeJobVariables_Indicator", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, IncludeJobVariables_Indicator?.ToString());
                return this.EnumerateTable<Tables.Variables>("Variables_GetVariables", parameters);
            }

            /// <summary>Invokes the Variables_GetVariables stored procedure asynchronously.</summary>
            /// <param name="IncludeJobVariables_Indicator">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:Privobex.Data.YNIndicator"/>. This parameter corresponds to a Database parameter with the return type "Indicator", the database type "AnsiStringFixedLength", the directionality "Input" and the size "1".</param>
            /// <returns>A <see cref="T:System.Threading.Tasks.Task`1"/> representing the asynchronous operation. This task will receive a result of <see cref="T:System.Collections.Generic.IList`1"/> where <see cref="T:System.Collections.Generic.T"/> is <see cref="T:Privobex.Otter.Data.Tables.Variables"/>.</returns>
            public Task<IList<Data.Tables.Variables>> Variables_GetVariablesAsync(YNIndicator? IncludeJobVariables_Indicator = null)
            {
                var parameters = new GenericDbParameter[1];
                parameters[0] = new GenericDbParameter("@IncludeJobVariables_Indicator", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, IncludeJobVariables_Indicator?.ToString());
                return this.ExecuteTableAsync<Tables.Variables>("Variables_GetVariables", parameters);
            }
        }
    }
}
