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
            /// Invokes the Users_SearchUsers stored procedure.
            /// </summary>
            /// <param name="User_Name">An instance of the <see cref="T:System.String"/> type. This parameter corresponds to a Database parameter with the return type "Name", the database type "String", the directionality "Input" and the size "255".</param>
            /// <param name="Display_Name">An instance of the <see cref="T:System.String"/> type. This parameter corresponds to a Database parameter with the return type "Name", the database type "AnsiString", the directionality "Input" and the size "100".</param>
            /// <param name="Email_Address">An instance of the <see cref="T:System.String"/> type. This parameter corresponds to a Database parameter with the return type "Name", the database type "AnsiString", the directionality "Input" and the size "250".</param>
            /// <param name="PerformWildcardSearch_Indicator">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:Privobex.Data.YNIndicator"/>. This parameter corresponds to a Database parameter with the return type "Indicator", the database type "AnsiStringFixedLength", the directionality "Input" and the size "1".</param>
            /// <returns>An enumeration of <see cref="T:Privobex.Otter.Data.Tables.Users"/> instances.</returns>
            public IEnumerable<Data.Tables.Users> Users_SearchUsers(string User_Name, string Display_Name, string Email_Address, YNIndicator? PerformWildcardSearch_Indicator)
            {
                var parameters = new GenericDbParameter[4];
                parameters[0] = new GenericDbParameter("@User_Name", DbType.String, 255, ParameterDirection.Input, User_Name);
                parameters[1] = new GenericDbParameter("@Display_Name", DbType.AnsiString, 100, ParameterDirection.Input, Display_Name);
                parameters[2] = new GenericDbParameter("@Email_Address", DbType.AnsiString, 250, ParameterDirection.Input, Email_Address);
                parameters[3] = new GenericDbParameter("@PerformWildcardSearch_Indicator", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, PerformWildcardSearch_Indicator?.ToString());
                return this.EnumerateTable<Tables.Users>("Users_SearchUsers", parameters);
            }

            /// <summary>
            /// Invokes the Users_SearchUsers stored procedure asynchronously.
            /// </summary>
            /// <param name="User_Name">An instance of the <see cref="T:System.String"/> type. This parameter corresponds to a Database parameter with the return type "Name", the database type "String", the directionality "Input" and the size "255".</param>
            /// <param name="Display_Name">An instance of the <see cref="T:System.String"/> type. This parameter corresponds to a Database parameter with the return type "Name", the database type "AnsiString", the directionality "Input" and the size "100".</param>
            /// <param name="Email_Address">An instance of the <see cref="T:System.String"/> type. This parameter corresponds to a Database parameter with the return type "Name", the database type "AnsiString", the directionality "Input" and the size "250".</param>
            /// <param name="PerformWildcardSearch_Indicator">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:Privobex.Data.YNIndicator"/>. This parameter corresponds to a Database parameter with the return type "Indicator", the database type "AnsiStringFixedLength", the directionality "Input" and the size "1".</param>
            /// <returns>A <see cref="T:System.Threading.Tasks.Task`1"/> representing the asynchronous operation. This task will receive a result of <see cref="T:System.Collections.Generic.IEnumerable`1"/> where <see cref="T:System.Collections.Generic.T"/> is <see cref="T:Privobex.Otter.Data.Tables.Users"/>.</returns>
            public Task<IList<Data.Tables.Users>> Users_SearchUsersAsync(string User_Name, string Display_Name, string Email_Address, YNIndicator? PerformWildcardSearch_Indicator)
            {
                var parameters = new GenericDbParameter[4];
                parameters[0] = new GenericDbParameter("@User_Name", DbType.String, 255, ParameterDirection.Input, User_Name);
                parameters[1] = new GenericDbParameter("@Display_Name", DbType.AnsiString, 100, ParameterDirection.Input, Display_Name);
                parameters[2] = new GenericDbParameter("@Email_Address", DbType.AnsiString, 250, ParameterDirection.Input, Email_Address);
                parameters[3] = new GenericDbParameter("@PerformWildcardSearch_Indicator", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, PerformWildcardSearch_Indicator?.ToString());
                return this.ExecuteTableAsync<Tables.Users>("Users_SearchUsers", parameters);
            }
        }
    }
}
