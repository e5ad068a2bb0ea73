/*
 * Keeps an in-memory list of table schemas in step with a database reached through
 * IDataSourceConnection. AppendTable builds a CREATE TABLE statement from a CeTable's columns,
 * runs it, then records the table. Create discards the list and rebuilds it from the table and
 * column info that the connection reports.
 */
using Prisarix.Database.SqlBase;

using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace Prisarix.Database.SqlBase;

public sealed class CeCatalog
{
	public List<CeTable> Tables { get; } = new List<CeTable>();

	public void AppendTable(CeTable newCeTable, IDataSourceConnection connection)
	{
		Guard.ThrowIf.Argument.IsNull<IDataSourceConnection>(connection);
		Guard.ThrowIf.Argument.IsNull<CeTable>(newCeTable);

		// A table with no columns is skipped without an error: no statement runs and Tables is
		// unchanged.
		if (newCeTable.Columns.Count < 1)
			return;

		StringBuilder commandDef = new StringBuilder();
		// Names are bracket-quoted with each ] doubled, so a table named a]b becomes [a]]b].
		commandDef.AppendFormat("Create Table [{0}] (", newCeTable.Name?.Replace("]", "]]"));
		for (int i = 0; i < newCeTable.Columns.Count; i++)
		{
			CeColumn ceColumn = newCeTable.Columns[i];
			// Every column part is followed by a space, so parts that come back empty just leave
			// blanks; an int column with no other options yields "[Id] int" plus trailing spaces.
			commandDef.AppendFormat("[{0}]", ceColumn.Name?.Replace("]", "]]"));
			commandDef.Append(" ");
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

			if (i != newCeTable.Columns.Count - 1)
				commandDef.Append(",");
		}
		commandDef.Append(")");
		// The statement runs before the add, so Tables gains the table only if the command does
		// not throw.
		using (System.Data.Common.DbCommand command = connection.CreateDbCommand(commandDef.ToString()))
			command.ExecuteNonQuery();

		this.Tables.Add(newCeTable);
	}

	public void Create(IDataSourceConnection connection)
	{
		Guard.ThrowIf.Argument.IsNull<IDataSourceConnection>(connection);

		// Clearing first makes Create a full replacement rather than a merge.
		this.Tables.Clear();

		// Columns are grouped by table name here, so a table that reports no columns gets no
		// entry.
		Dictionary<string, CeTable> tables = new Dictionary<string, CeTable>();
		Stopwatch stopwatch = new Stopwatch();
		stopwatch.Start();
		foreach (string tableName in connection.GetTables())
		{
			foreach (SqlColumnInfo column in connection.GetColumns(tableName))
			{
				// GetSqlType throws on any type outside its list; because Tables was already
				// cleared and AddRange has not run yet, Tables is left empty.
				var ceColumn = new CeColumn { Name = column.Name, Type = this.GetSqlType(column.Type) };
				// CeColumn values are overridden only when the connection reported them; otherwise
				// Default stays null and Nullable stays false.
				if (column.DefValue != null)
					ceColumn.Default = column.DefValue;
				if (column.IsNullable.HasValue)
					ceColumn.Nullable = column.IsNullable.Value;

				if (!tables.TryGetValue(tableName, out var table))
				{
					table = new CeTable(tableName);
					tables.Add(tableName, table);
				}
				Guard.ThrowIf.Variable.IsNull<CeTable>(table);

				table.Columns.Add(ceColumn);
			}
		}
		this.Tables.AddRange(tables.Values);
		stopwatch.Stop();
		Trace.WriteLine($"CeCatalog.Create(\"{connection.DatabaseName}\") : {stopwatch.Elapsed}");
	}

	/// <summary>
	/// Matching ignores case, so "NVARCHAR" and "nvarchar" both give SqlDbType.NVarChar.
	/// </summary>
	private SqlDbType GetSqlType(string type)
	{
		if (type.Equals("nvarchar", StringComparison.OrdinalIgnoreCase))
			return SqlDbType.NVarChar;

		if (type.Equals("ntext", StringComparison.OrdinalIgnoreCase))
			return SqlDbType.NText;

		if (type.Equals("int", StringComparison.OrdinalIgnoreCase))
			return SqlDbType.Int;

		// CeColumn writes a long field's column as bigint
		if (type.Equals("bigint", StringComparison.OrdinalIgnoreCase))
			return SqlDbType.BigInt;

		if (type.Equals("bit", StringComparison.OrdinalIgnoreCase))
			return SqlDbType.Bit;

		if (type.Equals("float", StringComparison.OrdinalIgnoreCase))
			return SqlDbType.Float;

		if (type.Equals("image", StringComparison.OrdinalIgnoreCase))
			return SqlDbType.Image;

		throw new Exception("SqlType=" + type);
	}
}
