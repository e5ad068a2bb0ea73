// Stand-in for SQL Server Compact's SqlCeConnection: opens the database file named by "Data Source" with SQLite. As
// Compact does, it opens only a database file that is there: a new database is a copy of a database file.
using System.Data.Common;
using System.Data.SQLite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// A connection to a database file.
    /// </summary>
    public sealed class SqlCeConnection : DbConnection
    {
        /// <summary>SQL Server Compact's native error of a database file that is not found.</summary>
        private const int FileNotFoundNativeError = 25046;

        private string _connectionString;
        private string _file;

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
                Inner.ConnectionString = ToSqLiteConnectionString(_connectionString, out _file);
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
            if (!IO.File.Exists(_file))
                throw new SqlCeException($"The database file cannot be found. Check the path to the database. [ Data Source = {_file} ]",
                    FileNotFoundNativeError, null);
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

        private static string ToSqLiteConnectionString(string connectionString, out string file)
        {
            file = null;
            if (string.IsNullOrWhiteSpace(connectionString))
                return string.Empty;

            var source = new DbConnectionStringBuilder { ConnectionString = connectionString };
            var target = new SQLiteConnectionStringBuilder { Version = 3 };
            if (source.TryGetValue("Data Source", out object dataSource))
                target.DataSource = file = Convert.ToString(dataSource);
            if (source.TryGetValue("Password", out object password))
                target.Password = Convert.ToString(password);
            return target.ConnectionString;
        }
    }
}
