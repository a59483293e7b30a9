using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Privobex.Data;

namespace Privobex.Otter.Data
{
    public static partial class DB
    {
        public sealed partial class Context : OtterDatabaseContext
        {
            /// <summary>Invokes the ServerRoles_CreateOrUpdateServerRole stored procedure.</summary>
            /// <param name="ServerRole_Name">An instance of the <see cref="T:System.String"/> type. This parameter corresponds to a Database parameter with the return type "Name", the database type "AnsiString", the directionality "Input" and the size "50".</param>
            /// <param name="UseAllServers_Indicator">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:Privobex.Data.YNIndicator"/>. This parameter corresponds to a Database parameter with the return type "Indicator", the database type "AnsiStringFixedLength", the directionality "Input" and the size "1".</param>
            /// <param name="Raft_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="ServerIds_Csv">An instance of the <see cref="T:System.String"/> type. This parameter corresponds to a Database parameter with the return type "Csv", the database type "AnsiString", the directionality "Input" and the size "-1".</param>
            /// <param name="ServerRole_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Output" and the size "0".</param>
            /// <returns>An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>.</returns>
            [Obsolete(ShimMessage, true)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            public int? ServerRoles_CreateOrUpdateServerRole(string ServerRole_Name, int? Raft_Id, string ServerIds_Csv, int? ServerRole_Id)
            {
                return ServerRoles_CreateOrUpdateServerRole(ServerRole_Name, null, Raft_Id, ServerIds_Csv, null, null, ServerRole_Id);
            }

            /// <summary>Invokes the ServerRoles_CreateOrUpdateServerRole stored procedure asynchronously.</summary>
            /// <param name="ServerRole_Name">An instance of the <see cref="T:System.String"/> type. This parameter corresponds to a Database parameter with the return type "Name", the database type "AnsiString", the directionality "Input" and the size "50".</param>
            /// <param name="UseAllServers_Indicator">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:Privobex.Data.YNIndicator"/>. This parameter corresponds to a Database parameter with the return type "Indicator", the database type "AnsiStringFixedLength", the directionality "Input" and the size "1".</param>
            /// <param name="Raft_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Input" and the size "0".</param>
            /// <param name="ServerIds_Csv">An instance of the <see cref="T:System.String"/> type. This parameter corresponds to a Database parameter with the return type "Csv", the database type "AnsiString", the directionality "Input" and the size "-1".</param>
            /// <param name="ServerRole_Id">An instance of the <see cref="T:System.Nullable{T}"/> type wrapping the following data type: <see cref="T:System.Int32"/>. This parameter corresponds to a Database parameter with the return type "Id", the database type "Int32", the directionality "Output" and the size "0".</param>
            /// <returns>A <see cref="T:System.Threading.Tasks.Task`1"/> representing the asynchronous operation. This task will receive a result of <see cref="T:System.Nullable`1"/> where <see cref="T:System.Nullable`1"/> wraps the following data type: <see cref="T:System.Int32"/>.</returns>
            [Obsolete(ShimMessage, true)]
            [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
            public Task<int?> ServerRoles_CreateOrUpdateServerRoleAsync(string ServerRole_Name, int? Raft_Id, string ServerIds_Csv, int? ServerRole_Id)
            {
                return this.ServerRoles_CreateOrUpdateServerRoleAsync(ServerRole_Name, null, Raft_Id, ServerIds_Csv, null, null, ServerRole_Id);
            }
        }
    }
}
