/*
 * Describes one column and turns its settings into the text fragments that CeCatalog and CeTable
 * join with spaces into DDL. Each Get method returns an empty string when its option does not
 * apply.
 */
using Prisarix.Database.SqlBase;

using System;
using System.Data;

namespace Prisarix.Database.SqlBase;

public sealed class CeColumn
{
	public string Name { get; set; }
	public SqlDbType Type { get; set; }
	public object Default { get; set; }
	public bool Nullable { get; set; }
	public bool Autoincrement { get; set; }
	public bool PrimaryKey { get; set; }

	public string GetNullable()
	{
		return string.Empty;
	}

	/// <summary>
	/// A default is left out for identity columns. A CeDefaultDbValue is written as is. A bool
	/// becomes 1 or 0. A float has commas turned to dots, so 1,5 gives DEFAULT 1.5. Text has quotes
	/// doubled and is wrapped, so O'Hara gives DEFAULT 'O''Hara'.
	/// </summary>
	public string GetDefault()
	{
		if (this.Default == null)
			return string.Empty;

		if (this.Autoincrement)
			return string.Empty;

		if (this.Default is CeDefaultDbValue dv)
		{
			var val = dv.DefaultValue;
			return "DEFAULT " + val;
		}
		else
		{
			string val = this.Default.ToString();
			if (this.Default is bool)
				val = ((bool)this.Default) == true ? "1" : "0";
			if (string.IsNullOrEmpty(val))
				return string.Empty;
			if (this.Type == SqlDbType.Float)
				val = val.Replace(',', '.');
			else if (this.Type == SqlDbType.NVarChar || this.Type == SqlDbType.NText)
				val = "'" + val.Replace("'", "''") + "'";

			if (this.Default != null)
				return "DEFAULT " + val;
			else
				return string.Empty;
		}
	}

	public string GetColumnType()
	{
		switch (this.Type)
		{
			case SqlDbType.BigInt:
				return "bigint";
			case SqlDbType.Bit:
				return "bit";
			case SqlDbType.Int:
				return "int";
			case SqlDbType.NVarChar:
				return "ntext";
			case SqlDbType.NText:
				return "ntext";
			case SqlDbType.Float:
				return "float";
			case SqlDbType.Image:
				return "image";
			default:
				// Any SqlDbType without a case here throws NotImplementedException.
				throw new NotImplementedException();
		}
	}

	public string GetIdentity()
	{
		if (this.Autoincrement)
			return "IDENTITY (1,1)";
		return string.Empty;
	}

	public string GetIsPrimaryKey()
	{
		if (this.PrimaryKey)
			return "PRIMARY KEY";
		return string.Empty;
	}
}
