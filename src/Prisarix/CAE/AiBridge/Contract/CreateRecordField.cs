namespace Prisarix.CAE.AiBridge.Contract;

/// <summary>
///   One field of a record (= one cell of a table) to create with the add action. An operator of an enum list is simply
///   given in <see cref="Value" /> as its value.
/// </summary>
public sealed record CreateRecordField(string Field, string Value);
