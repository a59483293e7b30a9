/*
 * Records, deletes and lists the packages found on servers through three stored procedures, each
 * in blocking and Task-returning forms. The create-or-update pair sends a seven-parameter array
 * built inline. Delete and list share CreatePackageFilterParameters, so both filter on the same
 * four columns with the same types and sizes. Filters left at their defaults reach the procedures
 * as null parameters, and the procedure decides what a null filter selects.
 */
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using Privobex.Data;
using Privobex.Otter.Data.Tables;

namespace Privobex.Otter.Data
{
    static partial class DB
    {
        public sealed partial class Context
        {
            /// <summary>
            /// Stores one package observation for a server: its type, name, version and URL, the
            /// execution id it was collected on and the server role id it was collected for.
            /// Nothing is returned, so the caller cannot tell from this call whether a row was
            /// inserted or updated.
            /// </summary>
            public void ServerPackages_CreateOrUpdatePackage(int? Server_Id, string PackageType_Name, string Package_Name, string Package_Version, int? CollectedOn_Execution_Id, string Url_Text, int? CollectedFor_ServerRole_Id)
            {
                // The version goes as ANSI of up to 50 characters, while the names and URL are
                // Unicode; keep the shared columns in step with CreatePackageFilterParameters so
                // both paths describe them alike.
                var parameters = new GenericDbParameter[]
                {new GenericDbParameter("@Server_Id", DbType.Int32, 0, ParameterDirection.Input, Server_Id),
                        new GenericDbParameter("@PackageType_Name", DbType.String, 50, ParameterDirection.Input, PackageType_Name),
                        new GenericDbParameter("@Package_Name", DbType.String, 255, ParameterDirection.Input, Package_Name),
                        new GenericDbParameter("@Package_Version", DbType.AnsiString, 50, ParameterDirection.Input, Package_Version),
                        new GenericDbParameter("@CollectedOn_Execution_Id", DbType.Int32, 0, ParameterDirection.Input, CollectedOn_Execution_Id),
                        new GenericDbParameter("@Url_Text", DbType.String, 255, ParameterDirection.Input, Url_Text),
                        new GenericDbParameter("@CollectedFor_ServerRole_Id", DbType.Int32, 0, ParameterDirection.Input, CollectedFor_ServerRole_Id)};

                this.ExecuteNonQuery("ServerPackages_CreateOrUpdatePackage", parameters);
            }
            public Task ServerPackages_CreateOrUpdatePackageAsync(int? Server_Id, string PackageType_Name, string Package_Name, string Package_Version, int? CollectedOn_Execution_Id, string Url_Text, int? CollectedFor_ServerRole_Id)
            {
                // Same array as the blocking form; a change to one parameter list has to be made
                // in both.
                var parameters = new GenericDbParameter[]
                {new GenericDbParameter("@Server_Id", DbType.Int32, 0, ParameterDirection.Input, Server_Id),
                        new GenericDbParameter("@PackageType_Name", DbType.String, 50, ParameterDirection.Input, PackageType_Name),
                        new GenericDbParameter("@Package_Name", DbType.String, 255, ParameterDirection.Input, Package_Name),
                        new GenericDbParameter("@Package_Version", DbType.AnsiString, 50, ParameterDirection.Input, Package_Version),
                        new GenericDbParameter("@CollectedOn_Execution_Id", DbType.Int32, 0, ParameterDirection.Input, CollectedOn_Execution_Id),
                        new GenericDbParameter("@Url_Text", DbType.String, 255, ParameterDirection.Input, Url_Text),
                        new GenericDbParameter("@CollectedFor_ServerRole_Id", DbType.Int32, 0, ParameterDirection.Input, CollectedFor_ServerRole_Id)};

                return this.ExecuteNonQueryAsync("ServerPackages_CreateOrUpdatePackage", parameters);
            }

            /// <summary>
            /// With every filter left at its default, all four parameters are sent as null.
            /// </summary>
            public void ServerPackages_DeletePackages(int? Server_Id = default(int?), string PackageType_Name = null, string Package_Name = null, string Package_Version = null)
            {
                this.ExecuteNonQuery("ServerPackages_DeletePackages", CreatePackageFilterParameters(Server_Id, PackageType_Name, Package_Name, Package_Version));
            }
            public Task ServerPackages_DeletePackagesAsync(int? Server_Id = default(int?), string PackageType_Name = null, string Package_Name = null, string Package_Version = null)
            {
                return this.ExecuteNonQueryAsync("ServerPackages_DeletePackages", CreatePackageFilterParameters(Server_Id, PackageType_Name, Package_Name, Package_Version));
            }

            /// <summary>
            /// Uses the same four filter parameters as DeletePackages, with the same names, types
            /// and sizes.
            /// </summary>
            public IEnumerable<ServerPackages_Extended> ServerPackages_GetPackages(int? Server_Id = default(int?), string PackageType_Name = null, string Package_Name = null, string Package_Version = null)
            {
                return this.EnumerateTable<ServerPackages_Extended>("ServerPackages_GetPackages", CreatePackageFilterParameters(Server_Id, PackageType_Name, Package_Name, Package_Version));
            }
            public Task<IList<ServerPackages_Extended>> ServerPackages_GetPackagesAsync(int? Server_Id = default(int?), string PackageType_Name = null, string Package_Name = null, string Package_Version = null)
            {
                return this.ExecuteTableAsync<ServerPackages_Extended>("ServerPackages_GetPackages", CreatePackageFilterParameters(Server_Id, PackageType_Name, Package_Name, Package_Version));
            }

            /// <summary>
            /// Builds a new array on each call, so no two commands share GenericDbParameter
            /// instances; the order and names here are what both procedures receive.
            /// </summary>
            private static GenericDbParameter[] CreatePackageFilterParameters(int? Server_Id, string PackageType_Name, string Package_Name, string Package_Version)
            {
                return new GenericDbParameter[]
                {new GenericDbParameter("@Server_Id", DbType.Int32, 0, ParameterDirection.Input, Server_Id),
                        new GenericDbParameter("@PackageType_Name", DbType.String, 50, ParameterDirection.Input, PackageType_Name),
                        new GenericDbParameter("@Package_Name", DbType.String, 255, ParameterDirection.Input, Package_Name),
                        new GenericDbParameter("@Package_Version", DbType.AnsiString, 50, ParameterDirection.Input, Package_Version)};
            }
        }
    }
}
