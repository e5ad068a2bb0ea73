/*
 * Wraps a SQL Server Compact database file behind the shared connection interface. OpenConnection
 * must run first: it builds the connection, stores it in the inherited _dbConnection field and
 * opens it. The command, parameter and adapter methods then bind to that connection, and the
 * schema queries are built on CreateDbCommand. CloseConnection disposes the connection and clears
 * the field, so a later OpenConnection builds a fresh one.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;
using Prisarix.Data;
using Prisarix.Database.SqlBase;

namespace Prisarix.Database.SqlCe;

public sealed class SqlCeDataSourceConnection : DataSourceConnection, IDataSourceConnection
{
    public void OpenConnection(string path)
    {
        if (IsOpened())
            return;

        // The connection object is constructed while SqlCe4Helper has the variable set, but it is
        // opened only after the variable has been restored.
        using (new SqlCe4Helper())
        {
            string connectionString = GetConnectionString(path);
            _dbConnection = new SqlCeConnection(connectionString);
        }

        DbConnection.Open();
    }

    private string GetConnectionString(string path)
    {
        // Quotes the path so spaces or semicolons in it stay part of the value, e.g. C:\My
        // Data\a.sdf becomes Data Source="C:\My Data\a.sdf"; Max Database Size = 1024;.
        var escapedPath = $"\"{path}\"";
        return $"Data Source={escapedPath}; Max Database Size = 1024;";
    }

    /// <summary>
    /// Needs an earlier OpenConnection, because it closes and reopens the existing connection
    /// directly.
    /// </summary>
    public void ReopenConnection()
    {
        DbConnection.Close();
        DbConnection.Open();
    }

    /// <summary>
    /// Errors from Close or Dispose are swallowed, and the field is cleared only if both succeed.
    /// </summary>
    public void CloseConnection()
    {
        try
        {
            if (_dbConnection != null)
            {
                _dbConnection.Close();
                _dbConnection.Dispose();
                _dbConnection = null;
            }
        }
        catch
        {
            // ignored
        }
    }

    public DbCommand CreateDbCommand(string commandText)
    {
        Guard.ThrowIf.Argument.IsNull(commandText);
        // If there is no connection or it is not a SqlCeConnection, the as cast yields null and
        // the command gets no connection.
        return new SqlCeCommand(commandText, _dbConnection as SqlCeConnection);
    }

    public DbCommand CreateRenameTableDbCommand(string oldName, string newName)
    {
        Guard.ThrowIf.Argument.IsNull(newName);
        Guard.ThrowIf.Argument.IsNull(oldName);
        // Single quotes are doubled so each name stays inside its SQL literal, e.g. a'b becomes
        // 'a''b'.
        return CreateDbCommand($"sp_rename '{oldName.Replace("'", "''")}', '{newName.Replace("'", "''")}';");
    }

    public DbParameter CreateDbParameter(string parameterName, object parameterValue)
    {
        Guard.ThrowIf.Argument.IsNull(parameterName);
        return new SqlCeParameter(parameterName, parameterValue);
    }

    public DbParameter CreateDbParameter(string parameterName, SqlDbType dbType)
    {
        Guard.ThrowIf.Argument.IsNull(parameterName);
        return new SqlCeParameter(parameterName, dbType);
    }

    public DbDataAdapter CreateDbDataAdapter(string selectCommandText)
    {
        Guard.ThrowIf.Argument.IsNull(selectCommandText);
        return new SqlCeDataAdapter(selectCommandText, _dbConnection as SqlCeConnection);
    }

    public DbCommandBuilder CreateDbCommandBuilder(DbDataAdapter adapter)
    {
        Guard.ThrowIf.Argument.IsNull(adapter);
        // An adapter that is not a SqlCeDataAdapter reaches the builder as null through the as
        // cast.
        return new SqlCeCommandBuilder(adapter as SqlCeDataAdapter);
    }

    public bool IsIoErrorException(DbException exception)
    {
        Guard.ThrowIf.Argument.IsNull(exception);
        // Only a SqlCeException with native error 25051 counts; any other type or code gives
        // false.
        return exception is SqlCeException { NativeError: 25051 };
    }

    public bool IsTableExists(string tableName)
    {
        string commandText = "SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @tableName";
        using (DbCommand command = CreateDbCommand(commandText))
        {
            // A null name is sent as an empty string, so the lookup searches for a table with an
            // empty name.
            command.Parameters.Add(CreateDbParameter("@tableName", tableName ?? string.Empty));
            // ExecuteScalar yields null when no row matches, which is the false case.
            object? result = command.ExecuteScalar();
            return result != null;
        }
    }

    public IReadOnlyList<string> GetTables()
    {
        string commandText = "SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES";
        using (DbCommand command = CreateDbCommand(commandText))
        {
            var tables = new List<string>();
            using (DbDataReader reader = command.ExecuteReader())
            {
                Guard.ThrowIf.Variable.IsNull(reader);
                while (reader.Read())
                    tables.Add(reader[0].ToString()!);

                return tables;
            }
        }
    }

    public IReadOnlyList<SqlColumnInfo> GetColumns(string tableName)
    {
        Guard.ThrowIf.Argument.IsNull(tableName);
        string commandText =
            "SELECT COLUMN_NAME, DATA_TYPE, COLUMN_DEFAULT, IS_NULLABLE FROM INFORMATION_SCHEMA.Columns WHERE TABLE_NAME = @tableName";
        using (DbCommand command = CreateDbCommand(commandText))
        {
            command.Parameters.Add(CreateDbParameter("@tableName", tableName));
            var columns = new List<SqlColumnInfo>();
            using (DbDataReader reader = command.ExecuteReader())
            {
                Guard.ThrowIf.Variable.IsNull(reader);
                while (reader.Read())
                {
                    string name = reader[0].ToString()!;
                    string dbType = reader[1].ToString()!;
                    object? defaultValue = reader[2];
                    // A missing default comes back as DBNull.Value rather than null, so it enters
                    // this branch; its empty ToString then maps it to null.
                    if (defaultValue != null)
                    {
                        string value = defaultValue.ToString()!;
                        // Empty text and "0" both mean no default; a default text of 5 becomes a
                        // CeDefaultDbValue holding "5".
                        if (string.IsNullOrEmpty(value) || value == "0")
                            defaultValue = null;
                        else
                            defaultValue = new CeDefaultDbValue(defaultValue.ToString()!);
                    }

                    // A column is nullable only when IS_NULLABLE is exactly YES; any other text
                    // counts as not nullable.
                    bool isNullable = reader[3].ToString() == "YES";
                    columns.Add(new SqlColumnInfo(name, dbType, defaultValue, isNullable));
                }

                return columns;
            }
        }
    }
}
