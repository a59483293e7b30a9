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
            /// Invokes the Users_SetPassword stored procedure.
            /// </summary>
            /// <param name="User_Name">An instance of the <see cref="T:System.String"/> type. This parameter corresponds to a Database parameter with the return type "Name", the database type "String", the directionality "Input" and the size "255".</param>
            /// <param name="Password_Bytes">An instance of the <see cref="T:System.Byte[]"/> type. This parameter corresponds to a Database parameter with the return type "Hashed", the database type "Binary", the directionality "Input" and the size "20".</param>
            /// <param name="Salt_Bytes">An instance of the <see cref="T:System.Byte[]"/> type. This parameter corresponds to a Database parameter with the return type "Salt", the database type "Binary", the directionality "Input" and the size "10".</param>
            /// <param name="ClearChangePasswordOnLogin_Indicator">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:Privobex.Data.YNIndicator"/>. This parameter corresponds to a Database parameter with the return type "Indicator", the database type "AnsiStringFixedLength", the directionality "Input" and the size "1".</param>
            public void Users_SetPassword(string User_Name, byte[] Password_Bytes, byte[] Salt_Bytes, YNIndicator? ClearChangePasswordOnLogin_Indicator = null)
            {
                var parameters = new GenericDbParameter[4];
                parameters[0] = new GenericDbParameter("@User_Name", DbType.String, 255, ParameterDirection.Input, User_Name);
                parameters[1] = new GenericDbParameter("@Password_Bytes", DbType.Binary, 20, ParameterDirection.Input, Password_Bytes);
                parameters[2] = new GenericDbParameter("@Salt_Bytes", DbType.Binary, 10, ParameterDirection.Input, Salt_Bytes);
                parameters[3] = new GenericDbParameter("@ClearChangePasswordOnLogin_Indicator", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, ClearChangePasswordOnLogin_Indicator?.ToString());
                this.ExecuteNonQuery("Users_SetPassword", parameters);
            }

            /// <summary>Invokes the Users_SetPassword stored procedure asynchronously.</summary>
            /// <param name="User_Name">An instance of the <see cref="T:System.String"/> type. This parameter corresponds to a Database parameter with the return type "Name", the database type "String", the directionality "Input" and the size "255".</param>
            /// <param name="Password_Bytes">An instance of the <see cref="T:System.Byte[]"/> type. This parameter corresponds to a Database parameter with the return type "Hashed", the database type "Binary", the directionality "Input" and the size "20".</param>
            /// <param name="Salt_Bytes">An instance of the <see cref="T:System.Byte[]"/> type. This parameter corresponds to a Database parameter with the return type "Salt", the database type "Binary", the directionality "Input" and the size "10".</param>
            /// <param name="ClearChangePasswordOnLogin_Indicator">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:Privobex.Data.YNIndicator"/>. This parameter corresponds to a Database parameter with the return type "Indicator", the database type "AnsiStringFixedLength", the directionality "Input" and the size "1".</param>
            /// <returns>A <see cref="T:System.Threading.Tasks.Task"/> representing the asynchronous operation. This task will receive a result of null as the stored procedure does not define any return values.</returns>
            public Task Users_SetPasswordAsync(string User_Name, byte[] Password_Bytes, byte[] Salt_Bytes, YNIndicator? ClearChangePasswordOnLogin_Indicator = null)
            {
                var parameters = new GenericDbParameter[4];
                parameters[0] = new GenericDbParameter("@User_Name", DbType.String, 255, ParameterDirection.Input, User_Name);
                parameters[1] = new GenericDbParameter("@Password_Bytes", DbType.Binary, 20, ParameterDirection.Input, Password_Bytes);
                parameters[2] = new GenericDbParameter("@Salt_Bytes", DbType.Binary, 10, ParameterDirection.Input, Salt_Bytes);
                parameters[3] = new GenericDbParameter("@ClearChangePasswordOnLogin_Indicator", DbType.AnsiStringFixedLength, 1, ParameterDirection.Input, ClearChangePasswordOnLogin_Indicator?.ToString());
                return this.ExecuteNonQueryAsync("Users_SetPassword", parameters);
            }
        }
    }
}
