/*
 * Translates a fixed set of SqlDbType values to DbType: the constructor fills a lookup table once
 * per instance, and Convert reads it, throwing for any unregistered type.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Prisarix.Database.SqLite
{
    /// <summary>
    /// Отвечает за приведение enum <see cref="SqlDbType"/> к <see cref="DbType"/>
    /// </summary>
    public sealed class SqlDbTypeToDbTypeConverter
    {
        /// <summary>
        /// Filled only by the constructor; adding a duplicate key would make Dictionary.Add throw.
        /// </summary>
        private readonly Dictionary<SqlDbType, DbType> _dbTypes = new Dictionary<SqlDbType, DbType>();
        
        public SqlDbTypeToDbTypeConverter()
        {
            _dbTypes.Add(SqlDbType.Image, DbType.Binary);
            _dbTypes.Add(SqlDbType.BigInt, DbType.Int64);
            _dbTypes.Add(SqlDbType.Binary, DbType.Binary);
            _dbTypes.Add(SqlDbType.Bit, DbType.Boolean);
            _dbTypes.Add(SqlDbType.NText, DbType.String);
            _dbTypes.Add(SqlDbType.Decimal, DbType.Decimal);
            // Both Date and DateTime map to DbType.DateTime.
            _dbTypes.Add(SqlDbType.Date, DbType.DateTime);
            _dbTypes.Add(SqlDbType.DateTime, DbType.DateTime);
            _dbTypes.Add(SqlDbType.Float, DbType.Double);
            _dbTypes.Add(SqlDbType.Int, DbType.Int32);
            _dbTypes.Add(SqlDbType.SmallInt, DbType.Int16);
            _dbTypes.Add(SqlDbType.TinyInt, DbType.Byte);
        }

        /// <summary>
        /// Приведение enum <see cref="SqlDbType"/> к <see cref="DbType"/>
        /// </summary>
        /// <exception cref="Exception"></exception>
        public DbType Convert(SqlDbType dbType)
        {
            // Any of the twelve registered keys returns its mapping; others, e.g.
            // SqlDbType.NVarChar, reach the exception below.
            if (_dbTypes.ContainsKey(dbType)) return _dbTypes[dbType];
            throw new Exception($"SqlDbType to DbType: can't convert {dbType} value");
        }
    }
}
