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
            /// Represents the output of the Servers_SearchServers stored procedure.
            /// </summary>
            public sealed class Servers_SearchServers
            {
                /// <summary>
                /// Gets or sets the rowsets of the Data.ServersExtended instances attached to this result.
                /// </summary>
                public IList<Tables.Servers_Extended> Servers_Extended { get; set; }

                /// <summary>
                /// Gets or sets the rowsets of the Data.ServerRoleServers instances attached to this result.
                /// </summary>
                public IList<Tables.ServerRoleServers> ServerRoleServers { get; set; }

                /// <summary>
                /// Gets or sets the rowsets of the Data.EnvironmentServers instances attached to this result.
                /// </summary>
                public IList<Tables.EnvironmentServers> EnvironmentServers { get; set; }
            }
        }
    }
}
