/*
 * Wraps default text that CeColumn.GetDefault writes after DEFAULT without quoting or escaping.
 */
namespace Prisarix.Database.SqlBase;

public sealed class CeDefaultDbValue
{
	public string DefaultValue { get; }

	public CeDefaultDbValue(string defaultValue)
	{
		this.DefaultValue = defaultValue;
		Guard.ThrowIf.Argument.IsNull<string>(defaultValue);
	}
}
