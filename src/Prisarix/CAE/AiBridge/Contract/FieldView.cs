using System.Collections.Immutable;

namespace Prisarix.CAE.AiBridge.Contract;

/// <summary>
///   One fact of a record, as the add-in has read it. <paramref name="Name" /> is the wire name of the field, so it can be
///   fed back to the very functions that updates it. <paramref name="Values" /> is not empty only when the fact is the
///   selection of an operator; <paramref name="Value" /> is the meaning as text (with the unit added, if the fact has
///   one).
/// </summary>
public sealed record FieldView(string Name, string Title, string Type, ImmutableArray<string> Values, string Value,
	bool Required);
