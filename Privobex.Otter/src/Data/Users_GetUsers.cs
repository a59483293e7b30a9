namespace Privobex.Otter.Data
{
    /// <summary>Contains result types for calls made to the database context.</summary>
    public static partial class DB
    {
        /// <summary>Contains result types for particular database stored procedures.</summary>
        public static partial class Outputs
        {
            public sealed class Users_GetUsers
            {
                public System.Collections.Generic.IList<Tables.Users> Users { get; set; }
                public System.Collections.Generic.IList<Tables.UserGroups> UserGroups { get; set; }
            }
        }
    }
}
