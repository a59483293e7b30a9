// Stand-in for the maker's Privobex.Data.DatabaseContext: the verbs that run a stored procedure and read its results.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Privobex.Data
{
    public abstract class DatabaseContext : IDisposable
    {
        /// <summary>Runs a procedure; output parameters are written back when the result is disposed.</summary>
        public abstract IDbDataResult Execute(string procedureName, params GenericDbParameter[] parameters);
        public abstract Task<IDbDataResult> ExecuteAsync(string procedureName, params GenericDbParameter[] parameters);
        public abstract int ExecuteNonQuery(string procedureName, params GenericDbParameter[] parameters);
        public abstract Task<int> ExecuteNonQueryAsync(string procedureName, params GenericDbParameter[] parameters);
        /// <summary>Commits the transaction that a context which keeps its connection started.</summary>
        public abstract void CommitTransaction();

        public IEnumerable<T> EnumerateTable<T>(string procedureName, params GenericDbParameter[] parameters)
        {
            using (var result = this.Execute(procedureName, parameters))
                return result.Read<T>().ToList();
        }

        public async Task<IList<T>> ExecuteTableAsync<T>(string procedureName, params GenericDbParameter[] parameters)
        {
            using (var result = await this.ExecuteAsync(procedureName, parameters).ConfigureAwait(false))
                return await result.ReadAllAsync<T>().ConfigureAwait(false);
        }

        /// <summary>Runs a procedure and returns the value of its parameter at <paramref name="outputParameter"/> after the call.</summary>
        public async Task<T> ExecuteScalarAsync<T>(string procedureName, GenericDbParameter[] parameters, int outputParameter)
        {
            await this.ExecuteNonQueryAsync(procedureName, parameters).ConfigureAwait(false);
            var value = parameters[outputParameter].Value;
            return value == null || value is DBNull ? default : (T)value;
        }

        public virtual void Dispose()
        {
        }
    }
}
