/*
 * Looks up one server configuration entry by server id, configuration type name and key name, in
 * blocking and Task-returning forms that send the same three parameters.
 */
using System.Data;
using System.Linq;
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
            /// Takes only the first row the procedure returns; when no row matches, FirstOrDefault
            /// yields the type's default value for the caller to handle.
            /// </summary>
            public ServerConfigurations_Extended ServerConfigurations_GetConfiguration(int? Server_Id, string ServerConfigurationType_Name, string ServerConfigurationKey_Name)
            {
                // The type name is capped at 50 Unicode characters and the key name at 255.
                var parameters = new GenericDbParameter[]
                {new GenericDbParameter("@Server_Id", DbType.Int32, 0, ParameterDirection.Input, Server_Id),
                        new GenericDbParameter("@ServerConfigurationType_Name", DbType.String, 50, ParameterDirection.Input, ServerConfigurationType_Name),
                        new GenericDbParameter("@ServerConfigurationKey_Name", DbType.String, 255, ParameterDirection.Input, ServerConfigurationKey_Name)};

                return this.EnumerateTable<ServerConfigurations_Extended>("ServerConfigurations_GetConfiguration", parameters).FirstOrDefault();
            }
            public async Task<ServerConfigurations_Extended> ServerConfigurations_GetConfigurationAsync(int? Server_Id, string ServerConfigurationType_Name, string ServerConfigurationKey_Name)
            {
                var parameters = new GenericDbParameter[]
                {new GenericDbParameter("@Server_Id", DbType.Int32, 0, ParameterDirection.Input, Server_Id),
                        new GenericDbParameter("@ServerConfigurationType_Name", DbType.String, 50, ParameterDirection.Input, ServerConfigurationType_Name),
                        new GenericDbParameter("@ServerConfigurationKey_Name", DbType.String, 255, ParameterDirection.Input, ServerConfigurationKey_Name)};

                // The full row list is awaited first and its first entry is then taken, which
                // gives the same result as the blocking form.
                var results = await this.ExecuteTableAsync<ServerConfigurations_Extended>("ServerConfigurations_GetConfiguration", parameters).ConfigureAwait(false);
                return results.FirstOrDefault();
            }
        }
    }
}
