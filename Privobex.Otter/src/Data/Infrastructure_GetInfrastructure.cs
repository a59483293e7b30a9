using System.Collections.Generic;
using System.Data.Common;
using Privobex.Data;

namespace Privobex.Otter.Data
{
    public static partial class DB
    {
        public static partial class Outputs
        {
            /// <summary>
            /// Represents the output of the Infrastructure_GetInfrastructure stored procedure.
            /// </summary>
            public sealed class Infrastructure_GetInfrastructure
            {
                /// <summary>
                /// Gets or sets the rowsets of the Data.ServersExtended instances attached to this result.
                /// </summary>
                public IList<Tables.Servers_Extended> Servers_Extended { get; set; }

                /// <summary>
                /// Gets or sets the rowsets of the Data.EnvironmentsExtended instances attached to this result.
                /// </summary>
                public IList<Tables.Environments_Extended> Environments_Extended { get; set; }

                /// <summary>
                /// Gets or sets the rowsets of the Data.ServerRolesExtended instances attached to this result.
                /// </summary>
                public IList<Tables.ServerRoles_Extended> ServerRoles_Extended { get; set; }

                /// <summary>
                /// Gets or sets the rowsets of the Data.EnvironmentServers instances attached to this result.
                /// </summary>
                public IList<Tables.EnvironmentServers> EnvironmentServers { get; set; }

                /// <summary>
                /// Gets or sets the rowsets of the Data.ServerRoleServers instances attached to this result.
                /// </summary>
                public IList<Tables.ServerRoleServers> ServerRoleServers { get; set; }

                /// <summary>
                /// Gets or sets the rowsets of the Data.Variables instances attached to this result.
                /// </summary>
                public IList<Tables.Variables> Variables { get; set; }
            }
        }
    }
}
