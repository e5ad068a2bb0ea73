/*
 * Connection contract for the SqlBase classes. They build DDL text and run it through
 * CreateDbCommand, rename tables through CreateRenameTableDbCommand, and read the schema through
 * GetTables and GetColumns.
 */
using Prisarix.Database.SqlBase;

using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Prisarix.Database.SqlBase;

public interface IDataSourceConnection
{
	string DatabaseName { get; }
	bool IsOpened();

	void OpenConnection(string path);
	void ReopenConnection();
	void CloseConnection();

	DbCommand CreateDbCommand(string commandText);

	DbParameter CreateDbParameter(string parameterName, object parameterValue);
	DbParameter CreateDbParameter(string parameterName, SqlDbType dbType);

	DbDataAdapter CreateDbDataAdapter(string selectCommandText);
	DbCommandBuilder CreateDbCommandBuilder(DbDataAdapter adapter);
	DbCommand CreateRenameTableDbCommand(string oldName, string newName);
	bool IsIoErrorException(DbException exception);
	bool IsTableExists(string tableName);
	IReadOnlyList<string> GetTables();
	/// <summary>
	/// CeCatalog.Create maps each returned Type through its own fixed list of type names.
	/// </summary>
	IReadOnlyList<SqlColumnInfo> GetColumns(string tableName);
}
