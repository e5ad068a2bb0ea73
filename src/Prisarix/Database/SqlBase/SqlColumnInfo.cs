/*
 * Immutable description of one column as the connection reports it. Name and type must not be
 * null; a null default or nullability means it was not reported.
 */
using Prisarix.Database.SqlBase;

namespace Prisarix.Database.SqlBase;

public sealed class SqlColumnInfo
{
	public SqlColumnInfo(string name, string type, object defValue = null, bool? isNullable = null)
	{
		Guard.ThrowIf.Argument.IsNull<string>(type);
		Guard.ThrowIf.Argument.IsNull<string>(name);
		this.Name = name;
		this.Type = type;
		this.DefValue = defValue;
		this.IsNullable = isNullable;
	}

	public string Name { get; }
	public string Type { get; }
	public object DefValue { get; }
	public bool? IsNullable { get; }
}
