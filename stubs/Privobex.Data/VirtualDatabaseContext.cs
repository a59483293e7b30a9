// Stand-in for the maker's Privobex.Data.VirtualDatabaseContext: a context that hands every verb to the context it wraps.
using System.Threading.Tasks;

namespace Privobex.Data
{
    public abstract class VirtualDatabaseContext : DatabaseContext
    {
        private readonly DatabaseContext inner;

        protected VirtualDatabaseContext(DatabaseContext inner, bool keepConnection)
        {
            this.inner = inner;
            this.KeepConnection = keepConnection;
        }

        public bool KeepConnection { get; }

        public override IDbDataResult Execute(string procedureName, params GenericDbParameter[] parameters) => this.inner.Execute(procedureName, parameters);
        public override Task<IDbDataResult> ExecuteAsync(string procedureName, params GenericDbParameter[] parameters) => this.inner.ExecuteAsync(procedureName, parameters);
        public override int ExecuteNonQuery(string procedureName, params GenericDbParameter[] parameters) => this.inner.ExecuteNonQuery(procedureName, parameters);
        public override Task<int> ExecuteNonQueryAsync(string procedureName, params GenericDbParameter[] parameters) => this.inner.ExecuteNonQueryAsync(procedureName, parameters);
        public override void CommitTransaction() => this.inner.CommitTransaction();
        public override void Dispose() => this.inner.Dispose();
    }
}
