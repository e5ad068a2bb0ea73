// Stand-in for SQL Server Compact's SqlCeConnection: opens the database file named by "Data Source" with SQLite.
using System.Data.Common;
using System.Data.SQLite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// A connection to a database file.
    /// </summary>
    public sealed class SqlCeConnection : DbConnection
    {
        private string _connectionString;

        /// <summary>Makes an unopened connection with no connection string.</summary>
        public SqlCeConnection()
            : this(string.Empty)
        {
        }

        /// <summary>Makes an unopened connection; of the connection string only "Data Source" is used.</summary>
        public SqlCeConnection(string connectionString)
        {
            Inner = new SQLiteConnection();
            ConnectionString = connectionString;
        }

        /// <summary>The SQLite connection that does the work.</summary>
        internal SQLiteConnection Inner { get; }

        /// <inheritdoc/>
        public override string ConnectionString
        {
            get => _connectionString;
            set
            {
                _connectionString = value ?? string.Empty;
                Inner.ConnectionString = ToSqLiteConnectionString(_connectionString);
            }
        }

        /// <inheritdoc/>
        public override string Database => Inner.Database;

        /// <inheritdoc/>
        public override string DataSource => Inner.DataSource;

        /// <inheritdoc/>
        public override string ServerVersion => Inner.ServerVersion;

        /// <inheritdoc/>
        public override ConnectionState State => Inner.State;

        /// <inheritdoc/>
        public override void ChangeDatabase(string databaseName) => Inner.ChangeDatabase(databaseName);

        /// <inheritdoc/>
        public override void Close() => Inner.Close();

        /// <inheritdoc/>
        public override void Open()
        {
            try
            {
                Inner.Open();
            }
            catch (SQLiteException exception)
            {
                throw SqlCeException.From(exception);
            }
        }

        /// <summary>Makes a command of this connection.</summary>
        public new SqlCeCommand CreateCommand() => new SqlCeCommand(null, this);

        /// <inheritdoc/>
        protected override DbCommand CreateDbCommand() => CreateCommand();

        /// <inheritdoc/>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
            => Inner.BeginTransaction(isolationLevel);

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Inner.Dispose();
            base.Dispose(disposing);
        }

        private static string ToSqLiteConnectionString(string connectionString)
        {
            if (string.IsNullOrWhiteSpace(connectionString))
                return string.Empty;

            var source = new DbConnectionStringBuilder { ConnectionString = connectionString };
            var target = new SQLiteConnectionStringBuilder { Version = 3 };
            if (source.TryGetValue("Data Source", out object dataSource))
                target.DataSource = Convert.ToString(dataSource);
            if (source.TryGetValue("Password", out object password))
                target.Password = Convert.ToString(password);
            return target.ConnectionString;
        }
    }
}
