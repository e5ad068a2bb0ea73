namespace Prisarix.CAE.AiBridge.Contract;

//! Типы полей записи каталога. Types of the fields of a catalog record
public static class FieldTypes
{
	/// <summary>
	/// The text "yes/no" and "one of" contain a slash and a space, and they are compared exactly as
	/// written.
	/// </summary>
	public const string Text = "text";
	public const string Integer = "integer";
	public const string Number = "number";
	public const string YesNo = "yes/no";
	public const string OneOf = "one of";
}
