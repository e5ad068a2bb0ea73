// Stand-in for SQL Server Compact's SqlCeDataAdapter and SqlCeCommandBuilder, over the stand-in's commands.
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Fills data tables from a <see cref="SqlCeConnection"/> and writes their changes back.
    /// </summary>
    public sealed class SqlCeDataAdapter : DbDataAdapter
    {
        /// <summary>Makes an adapter with no commands.</summary>
        public SqlCeDataAdapter()
        {
        }

        /// <summary>Makes an adapter whose select command has the given text on the given connection.</summary>
        public SqlCeDataAdapter(string selectCommandText, SqlCeConnection selectConnection)
        {
            SelectCommand = new SqlCeCommand(selectCommandText, selectConnection);
        }

        /// <summary>Raised before a row's change is sent; a command builder fills the commands here.</summary>
        public event EventHandler<RowUpdatingEventArgs> RowUpdating;

        /// <inheritdoc/>
        protected override void OnRowUpdating(RowUpdatingEventArgs value)
        {
            RowUpdating?.Invoke(this, value);
            base.OnRowUpdating(value);
        }
    }

    /// <summary>
    /// Makes the insert, update and delete commands of a <see cref="SqlCeDataAdapter"/> from its select command.
    /// </summary>
    public sealed class SqlCeCommandBuilder : DbCommandBuilder
    {
        /// <summary>Makes a builder for the given adapter.</summary>
        public SqlCeCommandBuilder(SqlCeDataAdapter adapter)
        {
            QuotePrefix = "[";
            QuoteSuffix = "]";
            DataAdapter = adapter;
        }

        /// <inheritdoc/>
        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause)
        {
            // The provider type of the schema row is an SQLite type code, not an SqlDbType, so the type given by
            // the builder (DbType) is kept.
        }

        /// <inheritdoc/>
        protected override string GetParameterName(int parameterOrdinal) => "@p" + parameterOrdinal;

        /// <inheritdoc/>
        protected override string GetParameterName(string parameterName) => "@" + parameterName;

        /// <inheritdoc/>
        protected override string GetParameterPlaceholder(int parameterOrdinal) => "@p" + parameterOrdinal;

        /// <inheritdoc/>
        protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
        {
            var ceAdapter = (SqlCeDataAdapter)adapter;
            if (adapter == DataAdapter)
                ceAdapter.RowUpdating -= OnRowUpdating;
            else
                ceAdapter.RowUpdating += OnRowUpdating;
        }

        private void OnRowUpdating(object sender, RowUpdatingEventArgs e)
        {
            RowUpdatingHandler(e);
        }
    }
}
