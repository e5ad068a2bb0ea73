// Stand-in for SQL Server Compact's SqlCeCommand: runs its statement through SQLite.
using System.Data.Common;
using System.Data.SQLite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// An SQL statement to run against a <see cref="SqlCeConnection"/>.
    /// </summary>
    public sealed class SqlCeCommand : DbCommand
    {
        private readonly SqlCeParameterCollection _parameters = new SqlCeParameterCollection();
        private SqlCeConnection _connection;

        /// <summary>Makes a command with no text and no connection.</summary>
        public SqlCeCommand()
            : this(null, null)
        {
        }

        /// <summary>Makes a command with the given text and no connection.</summary>
        public SqlCeCommand(string commandText)
            : this(commandText, null)
        {
        }

        /// <summary>Makes a command with the given text on the given connection.</summary>
        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            CommandText = commandText;
            _connection = connection;
            CommandTimeout = 30;
            CommandType = CommandType.Text;
            UpdatedRowSource = UpdateRowSource.Both;
            DesignTimeVisible = true;
        }

        /// <inheritdoc/>
        public override string CommandText { get; set; }

        /// <inheritdoc/>
        public override int CommandTimeout { get; set; }

        /// <inheritdoc/>
        public override CommandType CommandType { get; set; }

        /// <inheritdoc/>
        public override bool DesignTimeVisible { get; set; }

        /// <inheritdoc/>
        public override UpdateRowSource UpdatedRowSource { get; set; }

        /// <summary>The connection the command runs on.</summary>
        public new SqlCeConnection Connection
        {
            get => _connection;
            set => _connection = value;
        }

        /// <summary>The parameters of the command.</summary>
        public new SqlCeParameterCollection Parameters => _parameters;

        /// <inheritdoc/>
        protected override DbConnection DbConnection
        {
            get => _connection;
            set => _connection = (SqlCeConnection)value;
        }

        /// <inheritdoc/>
        protected override DbParameterCollection DbParameterCollection => _parameters;

        /// <inheritdoc/>
        protected override DbTransaction DbTransaction { get; set; }

        /// <inheritdoc/>
        public override void Cancel()
        {
        }

        /// <inheritdoc/>
        public override int ExecuteNonQuery()
        {
            using (SQLiteCommand command = CreateSqLiteCommand())
            {
                try
                {
                    return command.ExecuteNonQuery();
                }
                catch (SQLiteException exception)
                {
                    throw SqlCeException.From(exception);
                }
            }
        }

        /// <inheritdoc/>
        public override object ExecuteScalar()
        {
            using (SQLiteCommand command = CreateSqLiteCommand())
            {
                try
                {
                    return command.ExecuteScalar();
                }
                catch (SQLiteException exception)
                {
                    throw SqlCeException.From(exception);
                }
            }
        }

        /// <inheritdoc/>
        public override void Prepare()
        {
        }

        /// <summary>Makes a parameter of this command's kind.</summary>
        public new SqlCeParameter CreateParameter() => new SqlCeParameter();

        /// <inheritdoc/>
        protected override DbParameter CreateDbParameter() => CreateParameter();

        /// <inheritdoc/>
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            // The reader owns the SQLite command, which is disposed with it.
            SQLiteCommand command = CreateSqLiteCommand();
            try
            {
                return command.ExecuteReader(behavior);
            }
            catch (SQLiteException exception)
            {
                command.Dispose();
                throw SqlCeException.From(exception);
            }
        }

        private SQLiteCommand CreateSqLiteCommand()
        {
            if (_connection == null)
                throw new InvalidOperationException("The command has no connection.");

            var command = new SQLiteCommand(CeSqlDialect.Translate(CommandText), _connection.Inner)
            {
                CommandTimeout = CommandTimeout,
                Transaction = DbTransaction as SQLiteTransaction
            };
            foreach (SqlCeParameter parameter in _parameters)
                command.Parameters.Add(parameter.ToSqLiteParameter());
            return command;
        }
    }
}
