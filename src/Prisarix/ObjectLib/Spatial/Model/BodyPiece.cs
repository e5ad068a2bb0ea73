using System.Collections.Immutable;

namespace Prisarix.ObjectLib.Spatial.Model;

/// <summary>
///     Inter-level body piece.
/// </summary>
/// <param name="Entities">Zero-based entity indices.</param>
/// <param name="Source">Source value.</param>
public sealed record BodyPiece(ImmutableArray<int> Entities, object Source);
