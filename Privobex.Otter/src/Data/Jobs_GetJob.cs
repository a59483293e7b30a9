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
            /// Represents the output of the Jobs_GetJob stored procedure.
            /// </summary>
            public sealed class Jobs_GetJob
            {
                /// <summary>
                /// Gets or sets the rowsets of the Data.JobsExtended instances attached to this result.
                /// </summary>
                public IList<Tables.Jobs_Extended> Jobs_Extended { get; set; }

                /// <summary>
                /// Gets or sets the rowsets of the Data.ServersExtended instances attached to this result.
                /// </summary>
                public IList<Tables.Servers_Extended> Servers_Extended { get; set; }

                /// <summary>
                /// Gets or sets the rowsets of the Data.ServerRolesExtended instances attached to this result.
                /// </summary>
                public IList<Tables.ServerRoles_Extended> ServerRoles_Extended { get; set; }

                /// <summary>
                /// Gets or sets the rowsets of the Data.EnvironmentsExtended instances attached to this result.
                /// </summary>
                public IList<Tables.Environments_Extended> Environments_Extended { get; set; }
            }
        }
    }
}
