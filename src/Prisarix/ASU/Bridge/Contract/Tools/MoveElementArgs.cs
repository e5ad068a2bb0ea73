using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Puts an element into a complex.
/// </summary>
/// <param name="Into">The element that becomes the parent, null to put it in the diagram.</param>
/// <param name="Element">The element to move, null to move the nodes instead.</param>
/// <param name="Nodes">The nodes to move, when <see cref="Element"/> is null.</param>
public sealed record MoveElementArgs(string? Into, string? Element = null, ImmutableArray<string>? Nodes = null);
