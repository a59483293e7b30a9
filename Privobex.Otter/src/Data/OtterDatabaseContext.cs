namespace Privobex.Otter.Data
{
    /// <summary>
    /// Provides access the overall Otter database.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public abstract class OtterDatabaseContext : Privobex.Data.VirtualDatabaseContext
    {
        internal static System.Func<bool, Privobex.Data.DatabaseContext> CreateContext { get; set; } = (k) => new Privobex.Data.SqlServerDatabaseContext(k);

        /// <summary>
        /// Initializes a new instance of the <see cref="OtterDatabaseContext"/> class.
        /// Starts a database transaction which will be committed only if
        /// <see cref="DatabaseContext.CommitTransaction()"/> is called.
        /// </summary>
        protected OtterDatabaseContext() : this(true) { }
        /// <summary>
        /// Initializes a new instance of the <see cref="OtterDatabaseContext"/> class.
        /// </summary>
        /// <param name="keepConnection">indicates whether the connection should stay open for the verbs executed within the context, so multiple verbs execute faster</param>
        protected OtterDatabaseContext(bool keepConnection) : base(CreateContext(keepConnection), keepConnection)
        {
        }
    }
}
