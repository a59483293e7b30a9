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
            /// Represents the output of the Security_GetRole stored procedure.
            /// </summary>
            public sealed class Security_GetRole
            {
                /// <summary>
                /// Gets or sets the rowsets of the Data.Roles instances attached to this result.
                /// </summary>
                public IList<Tables.Roles> Roles { get; set; }

                /// <summary>
                /// Gets or sets the rowsets of the Data.RoleTasksExtended instances attached to this result.
                /// </summary>
                public IList<Tables.RoleTasks_Extended> RoleTasks_Extended { get; set; }
            }
        }
    }
}
