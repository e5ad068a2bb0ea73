#region Using

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using Guard;
using Prisarix.Data.DbSourceFile;
using Prisarix.Database.SqlBase;
using Prisarix.Database.SqlCe;
using Prisarix.Database.SqLite;

#endregion

namespace Prisarix.Data.DbConnection;

/// <summary>
///     Фабрика соединений с СУБД
/// </summary>
public static class SqlTemporaryConnectionFactory
{
    #region Статические методы

    /// <summary>
    ///     Создать соединение с СУБД
    /// </summary>
    /// <returns>IDataSourceConnection</returns>
    public static IDataSourceConnection CreateConnection()
    {
        // Each call returns a new connection that is not yet opened. OpenConnection must be called
        // before any other member is used.
        return new SqlUniConnection();
    }

    #endregion
}

/// <summary>
///     Класс реализующий соединение с СУБД
/// </summary>
public sealed class SqlUniConnection : IDataSourceConnection
{
    #region Поля

    private IDataSourceConnection? _sqlConnection;

    /// <summary>
    ///     Соединение с СУБД
    /// </summary>
    private IDataSourceConnection SqlConnection => _sqlConnection ?? throw new NullReferenceException();

    #endregion

    #region Реализация IDbConnectionProperties

    /// <summary>
    ///     Получить имя базы данных
    /// </summary>
    public string DatabaseName => SqlConnection.DatabaseName;

    #endregion

    #region Реализация IDbConnectionExecute

    /// <summary>
    ///     Возвращает признак, является ли соединение с базой данных открытым
    /// </summary>
    /// <returns>True - если соединение с базой данных открыто, иначе - False</returns>
    public bool IsOpened()
    {
        // The field is checked directly so that IsOpened returns false, instead of throwing,
        // before any connection is opened.
        return _sqlConnection != null && SqlConnection.IsOpened();
    }

    /// <summary>
    ///     Открыть соединение с указанной базой данных
    /// </summary>
    /// <param name="path">Путь к файлу базы данных</param>
    public void OpenConnection(string path)
    {
        // The check runs before Path.GetExtension, so a null path fails here with an argument
        // error.
        ThrowIf.Argument.IsNull(path, nameof(path));
        // The provider is chosen only by file extension. The comparison is ordinal and
        // case-sensitive, and any other extension throws.
        if (Path.GetExtension(path) == DbFileExtension.LdbExtension)
        {
            _sqlConnection = SqlLiteConnectionFactory.CreateConnection();
        }
        else if (Path.GetExtension(path) == DbFileExtension.SdfExtension)
        {
            _sqlConnection = SqlCeConnectionFactory.CreateConnection();
        }
        else
        {
            throw new ArgumentException("Unsupported database: " + path);
        }

        // The provider chosen above opens the file. Every later call is delegated to that same
        // provider.
        _sqlConnection.OpenConnection(path);
    }

    /// <summary>
    ///     Повторно открыть соединение с базой данных
    /// </summary>
    /// <exception cref="InvalidOperationException">Вызвано при невозможности открыть соединение с базой данных</exception>
    public void ReopenConnection()
    {
        SqlConnection.ReopenConnection();
    }

    /// <summary>
    ///     Закрыть соединение с базой данных
    /// </summary>
    /// <exception cref="Exception">Ошибка при закрытии соединения с базой данных</exception>
    public void CloseConnection()
    {
        SqlConnection.CloseConnection();
    }

    /// <summary>
    ///     Создать команду SQL общего назначения
    /// </summary>
    /// <param name="commandText">SQL код</param>
    public DbCommand CreateDbCommand(string commandText)
    {
        return SqlConnection.CreateDbCommand(commandText);
    }

    /// <summary>
    ///     Создать команду для переименования таблицы
    /// </summary>
    /// <param name="oldName">Старое имя</param>
    /// <param name="newName">Новое имя</param>
    public DbCommand CreateRenameTableDbCommand(string oldName, string newName)
    {
        return SqlConnection.CreateRenameTableDbCommand(oldName, newName);
    }

    /// <summary>
    ///     Создать параметр для команды SQL
    /// </summary>
    /// <param name="parameterName">Имя</param>
    /// <param name="parameterValue">Значение</param>
    public DbParameter CreateDbParameter(string parameterName, object parameterValue)
    {
        return SqlConnection.CreateDbParameter(parameterName, parameterValue);
    }

    /// <summary>
    ///     Создать параметр для команды SQL
    /// </summary>
    /// <param name="parameterName">Имя</param>
    /// <param name="dbType">Тип</param>
    public DbParameter CreateDbParameter(string parameterName, SqlDbType dbType)
    {
        return SqlConnection.CreateDbParameter(parameterName, dbType);
    }

    /// <summary>
    ///     Создает адаптер для запросов выборки из базы данных
    /// </summary>
    /// <param name="selectCommandText">Команда SQL на выборку их базы данных</param>
    public DbDataAdapter CreateDbDataAdapter(string selectCommandText)
    {
        return SqlConnection.CreateDbDataAdapter(selectCommandText);
    }

    /// <summary>
    ///     Создает построитель комманд для адаптера
    /// </summary>
    /// <param name="adapter">Адаптер</param>
    public DbCommandBuilder CreateDbCommandBuilder(DbDataAdapter adapter)
    {
        return SqlConnection.CreateDbCommandBuilder(adapter);
    }
    #endregion

    #region Методы
    /// <summary>
    ///     Определить, является ли исключение IOException
    /// </summary>
    /// <param name="exception">Исключение</param>
    public bool IsIoErrorException(DbException exception)
    {
        return SqlConnection.IsIoErrorException(exception);
    }

    /// <summary>
    ///     Проверить существует таблица или нет
    /// </summary>
    /// <param name="tableName">Имя таблицы</param>
    public bool IsTableExists(string tableName)
    {
        return SqlConnection.IsTableExists(tableName);
    }

    /// <summary>
    ///     Получить список таблиц
    /// </summary>
    /// <returns></returns>
    public IReadOnlyList<string> GetTables()
    {
        return SqlConnection.GetTables();
    }

    /// <summary>
    ///     Получить список колонок
    /// </summary>
    /// <param name="tableName">Имя таблицы</param>
    /// <returns></returns>
    public IReadOnlyList<SqlColumnInfo> GetColumns(string tableName)
    {
        return SqlConnection.GetColumns(tableName);
    }

    #endregion
}
