namespace Prisarix.CAE.AiBridge.Contract;

/// <summary>The <see cref="BridgeField.Type"/> values that a protocol is known by.</summary>
public static class FieldTypes
{
	/// <summary>
	/// Values a field type is sent as; a caller compares the exact string, spaces and slash
	/// included.
	/// </summary>
	public const string Text = "text";
	public const string Integer = "integer";
	public const string Number = "number";

	/// <summary>An answer that is yes or no.</summary>
	public const string YesNo = "yes/no";

	/// <summary>A field that is filled with one of its own words.</summary>
	public const string OneOf = "one of";
}
