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
            /// Represents the output of the Users_GetUser stored procedure.
            /// </summary>
            public sealed class Users_GetUser
            {
                /// <summary>
                /// Gets or sets the rowsets of the Data.Users instances attached to this result.
                /// </summary>
                public IList<Tables.Users> Users { get; set; }

                /// <summary>
                /// Gets or sets the rowsets of the Data.UserGroups instances attached to this result.
                /// </summary>
                public IList<Tables.UserGroups> UserGroups { get; set; }
            }
        }
    }
}
