using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using Guard;
using Prisarix.Database.SqlBase;

namespace Prisarix.Database.SqLite
{
    public sealed class SqlLiteDataSourceConnection : DataSourceConnection, IDataSourceConnection
    {
        private readonly SqlDbTypeToDbTypeConverter _dbTypeConverter = new SqlDbTypeToDbTypeConverter();

        /// <summary>
        /// Создает подключение к базе данных
        /// </summary>
        public void OpenConnection(string path)
        {
            // The path is concatenated into the connection string as is, so a path containing a
            // semicolon would be read as extra connection-string keys.
            _dbConnection = new SQLiteConnection("Data Source=" + path + "; Version=3;", true);
            _dbConnection.Open();
        }
        
        /// <summary>
        /// Переподключается к базе данных
        /// </summary>
        public void ReopenConnection()
        {
            // Requires OpenConnection to have run first; after CloseConnection the connection is
            // null and this call fails.
            DbConnection.Close();
            DbConnection.Open();
        }
        
        /// <summary>
        /// Закрывает подключение к базе данных
        /// </summary>
        public void CloseConnection()
        {
            try
            {
                if (_dbConnection != null)
                {
                    _dbConnection.Close();
                    _dbConnection.Dispose();
                    // The forced collection and finalizer wait let pooled or unfinalized SQLite
                    // handles release the file so it can be deleted or moved afterwards.
                    GC.Collect();
                    GC.WaitForPendingFinalizers(); //<-!!<-- helps close file
                    // Cleared last so a later OpenConnection starts fresh and IsOpened reports
                    // closed.
                    _dbConnection = null;
                }
            }
            catch { }
        }
        
        /// <summary>
        /// Создает объект sql запроса по переданному тексту запроса
        /// </summary>
        public DbCommand CreateDbCommand(string commandText)
        {
            Guard.ThrowIf.Argument.IsNull(commandText, nameof(commandText));
            // Before OpenConnection the connection is null and the command is created unbound.
            return new SQLiteCommand(commandText, _dbConnection as SQLiteConnection);
        }
        
        /// <summary>
        /// Создает объект sql запроса на переименование таблицы в базе данных
        /// </summary>
        public DbCommand CreateRenameTableDbCommand(string oldName, string newName)
        {
            Guard.ThrowIf.Argument.IsNull(newName, nameof(newName));
            Guard.ThrowIf.Argument.IsNull(oldName, nameof(oldName));
            // Names are quoted with backticks and embedded backticks doubled, so a name like a`b
            // becomes `a``b`.
            return CreateDbCommand($"ALTER TABLE `{oldName.Replace("`", "``")}` RENAME TO `{newName.Replace("`", "``")}`");
        }
        
        /// <summary>
        /// Создает объект параметра запроса по названию с указанием значения
        /// </summary>
        public DbParameter CreateDbParameter(string parameterName, object parameterValue)
        {
            Guard.ThrowIf.Argument.IsNull(parameterName, nameof(parameterName));
            return new SQLiteParameter(parameterName, parameterValue);
        }
        
        /// <summary>
        /// Создает объект параметра запроса по названию с указанием типа данных параметра
        /// </summary>
        public DbParameter CreateDbParameter(string parameterName, SqlDbType dbType)
        {
            Guard.ThrowIf.Argument.IsNull(parameterName, nameof(parameterName));
            // Throws for any SqlDbType outside the converter's table, before the parameter is
            // built.
            return new SQLiteParameter(parameterName, _dbTypeConverter.Convert(dbType));
        }
        
        /// <summary>
        /// Создает объект, который позволяет совместить данные из запроса выборки с объектами (объект адаптирует результат запроса для простой выборки данных)
        /// </summary>
        public DbDataAdapter CreateDbDataAdapter(string selectCommandText)
        {
            Guard.ThrowIf.Argument.IsNull(selectCommandText, nameof(selectCommandText));
            return new SQLiteDataAdapter(selectCommandText, _dbConnection as SQLiteConnection);
        }

        /// <summary>
        /// Создает объект дополняющего адаптера, который помогает синхронизировать изменения данных с базой
        /// </summary>
        public DbCommandBuilder CreateDbCommandBuilder(DbDataAdapter adapter)
        {
            Guard.ThrowIf.Argument.IsNull(adapter, nameof(adapter));
            // The adapter must be a SQLiteDataAdapter; any other DbDataAdapter becomes null
            // through the as cast.
            return new SQLiteCommandBuilder(adapter as SQLiteDataAdapter);
        }
        
        /// <summary>
        /// Перехватывает необработанные исключения и принимает решение - возможно ли исправление возникшей ошибки
        /// </summary>
        public bool IsIoErrorException(DbException exception)
        {
            return false;
        }
        
        /// <summary>
        /// Определяет существование таблицы в базе данных
        /// </summary>
        public bool IsTableExists(string tableName)
        {
            var strSql = "SELECT name FROM sqlite_master WHERE type = 'table' AND name = @tableName";
            using (var command = CreateDbCommand(strSql))
            {
                // A null name is sent as an empty string, which matches no table, so the result is
                // false.
                command.Parameters.Add(CreateDbParameter("@tableName", (object)tableName ?? string.Empty));
                // ExecuteScalar returns null when no row matches, so any returned name means the
                // table exists.
                return command.ExecuteScalar() != null;
            }
        }

        /// <summary>
        /// Возвращает информацию о таблицах содержащихся в базе данных
        /// </summary>
        public IReadOnlyList<string> GetTables()
        {
            // Lists user tables only; views and indexes in sqlite_master are filtered out by type.
            using (var command = CreateDbCommand("SELECT name FROM sqlite_master WHERE type = 'table'"))
            {
                var list = new List<string>();
                using (var reader = command.ExecuteReader())
                {
                    Guard.ThrowIf.Variable.IsNull(reader,nameof(reader));
                    
                    while (reader.Read())
                        list.Add(reader[0]?.ToString() ?? throw new ArgumentNullException());
                }
                return list;
            }
        }


        /// <summary>
        /// Возвращает информацию о колонках таблицы по названию таблицы
        /// </summary>
        public IReadOnlyList<SqlColumnInfo> GetColumns(string tableName)
        {
            using (var command = CreateDbCommand($"PRAGMA table_info('{tableName?.Replace("'", "''")}')"))
            {
                var list = new List<SqlColumnInfo>();
                using (var reader = command.ExecuteReader())
                {
                    Guard.ThrowIf.Variable.IsNull(reader,nameof(reader));
                    
                    while (reader.Read())
                    {
                        // Column 1 of table_info is the column name and column 2 its declared
                        // type, which may be an empty string when no type was declared.
                        var nameColumn = reader.GetValue(1)?.ToString() ?? throw new ArgumentNullException();
                        var type = reader.GetValue(2)?.ToString() ?? throw new ArgumentNullException();
                        list.Add(new SqlColumnInfo(nameColumn, type));
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Explicit interface members forward to the base class so the interface is satisfied
        /// without new public members.
        /// </summary>
        string IDataSourceConnection.DatabaseName => base.DatabaseName;
        bool IDataSourceConnection.IsOpened() => base.IsOpened();
    }
}
