using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// What the move put where.
/// </summary>
/// <param name="Into">The parent, null when the element went to the diagram.</param>
/// <param name="Moved">The elements that were moved.</param>
public sealed record MoveElementResult(string? Into, ImmutableArray<string> Moved);
