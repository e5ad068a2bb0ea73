/*
 * Holds a table's name and columns. Each method runs a statement through the connection and
 * changes the in-memory state only after that statement has run.
 */
using Prisarix.Database.SqlBase;

using System.Collections.Generic;
using System.Data.Common;
using System.Text;

namespace Prisarix.Database.SqlBase;

public sealed class CeTable
{
	public List<CeColumn> Columns { get; }
	public string Name { get; private set; }

	public CeTable(string name)
	{
		this.Columns = new List<CeColumn>();
		// A null name is stored as an empty string.
		this.Name = name ?? string.Empty;
	}

	public void RenameTable(string newName, IDataSourceConnection connection)
	{
		using (var command = connection.CreateRenameTableDbCommand(this.Name, newName))
			command.ExecuteNonQuery();

		// The new name is kept only if the rename command did not throw.
		this.Name = newName;
	}

	/// <summary>
	/// Adds the same column fragments as CeCatalog.AppendTable, then adds the column to Columns
	/// once the ALTER TABLE statement has run.
	/// </summary>
	public void AppendColumn(CeColumn ceColumn, IDataSourceConnection connection)
	{
		Guard.ThrowIf.Argument.IsNull<IDataSourceConnection>(connection);
		Guard.ThrowIf.Argument.IsNull<CeColumn>(ceColumn);

		StringBuilder commandDef = new StringBuilder();
		commandDef.AppendFormat("ALTER TABLE [{0}] ADD [", this.Name?.Replace("]", "]]"));
		commandDef.Append(ceColumn.Name?.Replace("]", "]]"));
		commandDef.Append("] ");
		commandDef.Append(ceColumn.GetColumnType());
		commandDef.Append(" ");
		commandDef.Append(ceColumn.GetIdentity());
		commandDef.Append(" ");
		commandDef.Append(ceColumn.GetIsPrimaryKey());
		commandDef.Append(" ");
		commandDef.Append(ceColumn.GetDefault());
		commandDef.Append(" ");
		commandDef.Append(ceColumn.GetNullable());
		commandDef.Append(" ");

		using (DbCommand command = connection.CreateDbCommand(commandDef.ToString()))
			command.ExecuteNonQuery();

		this.Columns.Add(ceColumn);
	}

	public void RemoveColumn(string columnName, IDataSourceConnection connection)
	{
		Guard.ThrowIf.Argument.IsNull<IDataSourceConnection>(connection);
		Guard.ThrowIf.Argument.IsNull<string>(columnName);

		try
		{
			// Both names are bracket-quoted with each ] doubled, so the column x]y is written as
			// [x]]y].
			using (DbCommand command = connection.CreateDbCommand($"ALTER TABLE [{this.Name?.Replace("]", "]]")}] DROP COLUMN [{columnName.Replace("]", "]]")}];"))
				command.ExecuteNonQuery();

			// Removes every column whose name matches exactly, with case counting, so duplicate
			// names all go.
			this.Columns.RemoveAll(c => c?.Name == columnName);
		}
		catch
		{   }
	}
}
