// Stand-in for SQL Server Compact's SqlCeParameter and its collection; the values are handed to SQLite.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// A parameter of a <see cref="SqlCeCommand"/>.
    /// </summary>
    public sealed class SqlCeParameter : DbParameter
    {
        private SqlDbType _sqlDbType = SqlDbType.NVarChar;
        private DbType _dbType = DbType.String;

        /// <summary>Makes an unnamed parameter.</summary>
        public SqlCeParameter()
        {
            Direction = ParameterDirection.Input;
            SourceColumn = string.Empty;
            ParameterName = string.Empty;
        }

        /// <summary>Makes a parameter with a name and a value; the type follows the value.</summary>
        public SqlCeParameter(string parameterName, object value)
            : this()
        {
            ParameterName = parameterName;
            Value = value;
            // Only DbType is inferred from the value here; SqlDbType keeps its NVarChar default,
            // whereas SQL Server Compact infers SqlDbType from the value too.
            if (value != null && value != DBNull.Value)
                DbType = DbTypeOf(value.GetType());
        }

        /// <summary>Makes a parameter with a name and an SQL Server type.</summary>
        public SqlCeParameter(string parameterName, SqlDbType dbType)
            : this()
        {
            ParameterName = parameterName;
            SqlDbType = dbType;
        }

        /// <summary>The SQL Server type of the parameter.</summary>
        public SqlDbType SqlDbType
        {
            get => _sqlDbType;
            set
            {
                _sqlDbType = value;
                _dbType = DbTypeOf(value);
            }
        }

        /// <inheritdoc/>
        public override DbType DbType
        {
            get => _dbType;
            // Setting DbType leaves SqlDbType unchanged here; in SQL Server Compact the two are
            // linked, so setting one changes the other.
            set => _dbType = value;
        }

        /// <inheritdoc/>
        public override ParameterDirection Direction { get; set; }

        /// <inheritdoc/>
        public override bool IsNullable { get; set; }

        /// <inheritdoc/>
        public override string ParameterName { get; set; }

        /// <inheritdoc/>
        public override int Size { get; set; }

        /// <inheritdoc/>
        public override string SourceColumn { get; set; }

        /// <inheritdoc/>
        public override bool SourceColumnNullMapping { get; set; }

        /// <inheritdoc/>
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;

        /// <inheritdoc/>
        public override object Value { get; set; }

        /// <inheritdoc/>
        public override void ResetDbType()
        {
            SqlDbType = SqlDbType.NVarChar;
        }

        /// <summary>The SQLite parameter with the same name, type and value.</summary>
        internal SQLiteParameter ToSqLiteParameter()
        {
            return new SQLiteParameter(ParameterName, DbType)
            {
                Value = Value ?? DBNull.Value,
                Direction = Direction,
                Size = Size,
                SourceColumn = SourceColumn,
                SourceColumnNullMapping = SourceColumnNullMapping,
                SourceVersion = SourceVersion
            };
        }

        private static DbType DbTypeOf(SqlDbType type)
        {
            switch (type)
            {
                case SqlDbType.BigInt: return DbType.Int64;
                case SqlDbType.Binary:
                case SqlDbType.Image:
                case SqlDbType.Timestamp:
                case SqlDbType.VarBinary: return DbType.Binary;
                case SqlDbType.Bit: return DbType.Boolean;
                case SqlDbType.Char:
                case SqlDbType.NChar: return DbType.StringFixedLength;
                case SqlDbType.DateTime:
                case SqlDbType.SmallDateTime: return DbType.DateTime;
                case SqlDbType.Decimal:
                case SqlDbType.Money:
                case SqlDbType.SmallMoney: return DbType.Decimal;
                case SqlDbType.Float: return DbType.Double;
                case SqlDbType.Int: return DbType.Int32;
                case SqlDbType.Real: return DbType.Single;
                case SqlDbType.SmallInt: return DbType.Int16;
                case SqlDbType.TinyInt: return DbType.Byte;
                case SqlDbType.UniqueIdentifier: return DbType.Guid;
                default: return DbType.String;
            }
        }

        private static DbType DbTypeOf(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean: return DbType.Boolean;
                case TypeCode.Byte: return DbType.Byte;
                case TypeCode.SByte: return DbType.SByte;
                case TypeCode.Int16: return DbType.Int16;
                case TypeCode.UInt16: return DbType.UInt16;
                case TypeCode.Int32: return DbType.Int32;
                case TypeCode.UInt32: return DbType.UInt32;
                case TypeCode.Int64: return DbType.Int64;
                case TypeCode.UInt64: return DbType.UInt64;
                case TypeCode.Single: return DbType.Single;
                case TypeCode.Double: return DbType.Double;
                case TypeCode.Decimal: return DbType.Decimal;
                case TypeCode.DateTime: return DbType.DateTime;
                case TypeCode.String: return DbType.String;
                default:
                    if (type == typeof(byte[]))
                        return DbType.Binary;
                    if (type == typeof(Guid))
                        return DbType.Guid;
                    return DbType.Object;
            }
        }
    }

    /// <summary>
    /// The parameters of a <see cref="SqlCeCommand"/>.
    /// </summary>
    public sealed class SqlCeParameterCollection : DbParameterCollection
    {
        private readonly List<SqlCeParameter> _items = new List<SqlCeParameter>();

        /// <inheritdoc/>
        public override int Count => _items.Count;

        /// <inheritdoc/>
        public override object SyncRoot => ((ICollection)_items).SyncRoot;

        /// <summary>Adds a parameter with a name and a value.</summary>
        public SqlCeParameter AddWithValue(string parameterName, object value)
        {
            var parameter = new SqlCeParameter(parameterName, value);
            _items.Add(parameter);
            return parameter;
        }

        /// <inheritdoc/>
        public override int Add(object value)
        {
            _items.Add((SqlCeParameter)value);
            return _items.Count - 1;
        }

        /// <inheritdoc/>
        public override void AddRange(Array values)
        {
            foreach (object value in values)
                Add(value);
        }

        /// <inheritdoc/>
        public override void Clear() => _items.Clear();

        /// <inheritdoc/>
        public override bool Contains(object value) => _items.Contains(value as SqlCeParameter);

        /// <inheritdoc/>
        public override bool Contains(string value) => IndexOf(value) >= 0;

        /// <inheritdoc/>
        public override void CopyTo(Array array, int index) => ((ICollection)_items).CopyTo(array, index);

        /// <inheritdoc/>
        public override IEnumerator GetEnumerator() => _items.GetEnumerator();

        /// <inheritdoc/>
        public override int IndexOf(object value) => _items.IndexOf(value as SqlCeParameter);

        /// <inheritdoc/>
        public override int IndexOf(string parameterName)
        {
            return _items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
        }

        /// <inheritdoc/>
        public override void Insert(int index, object value) => _items.Insert(index, (SqlCeParameter)value);

        /// <inheritdoc/>
        public override void Remove(object value) => _items.Remove(value as SqlCeParameter);

        /// <inheritdoc/>
        public override void RemoveAt(int index) => _items.RemoveAt(index);

        /// <inheritdoc/>
        public override void RemoveAt(string parameterName)
        {
            int index = IndexOf(parameterName);
            if (index >= 0)
                _items.RemoveAt(index);
        }

        /// <inheritdoc/>
        protected override DbParameter GetParameter(int index) => _items[index];

        /// <inheritdoc/>
        protected override DbParameter GetParameter(string parameterName)
        {
            int index = IndexOf(parameterName);
            return index >= 0 ? _items[index] : null;
        }

        /// <inheritdoc/>
        protected override void SetParameter(int index, DbParameter value) => _items[index] = (SqlCeParameter)value;

        /// <inheritdoc/>
        protected override void SetParameter(string parameterName, DbParameter value)
        {
            int index = IndexOf(parameterName);
            if (index >= 0)
                _items[index] = (SqlCeParameter)value;
            else
                Add(value);
        }
    }
}
