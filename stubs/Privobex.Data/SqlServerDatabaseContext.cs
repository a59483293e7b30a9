// Stand-in for the maker's Privobex.Data.SqlServerDatabaseContext: SQL Server is not here, so each stored procedure
// runs on MariaDB through MySqlConnector, with the connection string of the appSettings key PrivobexLib.DbConnectionString.
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Threading.Tasks;
using MySqlConnector;

namespace Privobex.Data
{
    public sealed class SqlServerDatabaseContext : DatabaseContext
    {
        private readonly bool keepConnection;
        private MySqlConnection connection;
        private MySqlTransaction transaction;

        /// <param name="keepConnection">keep one connection open for every verb, inside a transaction that <see cref="CommitTransaction"/> commits</param>
        public SqlServerDatabaseContext(bool keepConnection)
        {
            this.keepConnection = keepConnection;
        }

        public static string ConnectionString => ConfigurationManager.AppSettings["PrivobexLib.DbConnectionString"];

        public override IDbDataResult Execute(string procedureName, params GenericDbParameter[] parameters)
        {
            var command = this.CreateCommand(procedureName, parameters, false).GetAwaiter().GetResult();
            try
            {
                return new Result(this, command, parameters, command.ExecuteReader());
            }
            catch
            {
                this.Release(command);
                throw;
            }
        }
        public override async Task<IDbDataResult> ExecuteAsync(string procedureName, params GenericDbParameter[] parameters)
        {
            var command = await this.CreateCommand(procedureName, parameters, true).ConfigureAwait(false);
            try
            {
                return new Result(this, command, parameters, await command.ExecuteReaderAsync().ConfigureAwait(false));
            }
            catch
            {
                this.Release(command);
                throw;
            }
        }
        public override int ExecuteNonQuery(string procedureName, params GenericDbParameter[] parameters)
        {
            var command = this.CreateCommand(procedureName, parameters, false).GetAwaiter().GetResult();
            try
            {
                int count = command.ExecuteNonQuery();
                WriteBack(command, parameters);
                return count;
            }
            finally
            {
                this.Release(command);
            }
        }
        public override async Task<int> ExecuteNonQueryAsync(string procedureName, params GenericDbParameter[] parameters)
        {
            var command = await this.CreateCommand(procedureName, parameters, true).ConfigureAwait(false);
            try
            {
                int count = await command.ExecuteNonQueryAsync().ConfigureAwait(false);
                WriteBack(command, parameters);
                return count;
            }
            finally
            {
                this.Release(command);
            }
        }
        public override void CommitTransaction()
        {
            this.transaction?.Commit();
            this.transaction = null;
        }
        public override void Dispose()
        {
            this.transaction?.Dispose();
            this.transaction = null;
            this.connection?.Dispose();
            this.connection = null;
        }

        private async Task<MySqlCommand> CreateCommand(string procedureName, GenericDbParameter[] parameters, bool async)
        {
            var connection = this.keepConnection ? this.connection : null;
            if (connection == null)
            {
                connection = new MySqlConnection(ConnectionString);
                if (async)
                    await connection.OpenAsync().ConfigureAwait(false);
                else
                    connection.Open();
                if (this.keepConnection)
                {
                    this.connection = connection;
                    this.transaction = connection.BeginTransaction();
                }
            }

            var command = new MySqlCommand(procedureName, connection, this.keepConnection ? this.transaction : null) { CommandType = CommandType.StoredProcedure };
            foreach (var p in parameters ?? new GenericDbParameter[0])
                command.Parameters.Add(new MySqlParameter(p.Name, p.Value ?? DBNull.Value) { DbType = p.Type, Direction = p.Direction });
            return command;
        }
        private void Release(MySqlCommand command)
        {
            var connection = command.Connection;
            command.Dispose();
            if (!this.keepConnection)
                connection.Dispose();
        }
        private static void WriteBack(MySqlCommand command, GenericDbParameter[] parameters)
        {
            for (int i = 0; i < parameters.Length; i++)
            {
                if (parameters[i].Direction == ParameterDirection.Input)
                    continue;
                var value = command.Parameters[i].Value;
                if (value == null || value is DBNull)
                    parameters[i].Value = DBNull.Value;
                else if (parameters[i].Type == DbType.Int32 && !(value is int))
                    parameters[i].Value = Convert.ToInt32(value);
                else
                    parameters[i].Value = value;
            }
        }

        private sealed class Result : IDbDataResult
        {
            private readonly SqlServerDatabaseContext context;
            private readonly MySqlCommand command;
            private readonly GenericDbParameter[] parameters;

            public Result(SqlServerDatabaseContext context, MySqlCommand command, GenericDbParameter[] parameters, DbDataReader reader)
            {
                this.context = context;
                this.command = command;
                this.parameters = parameters;
                this.Reader = reader;
            }

            public DbDataReader Reader { get; }

            public void Dispose()
            {
                try
                {
                    this.Reader.Dispose();
                    WriteBack(this.command, this.parameters ?? new GenericDbParameter[0]);
                }
                finally
                {
                    this.context.Release(this.command);
                }
            }
        }
    }
}
