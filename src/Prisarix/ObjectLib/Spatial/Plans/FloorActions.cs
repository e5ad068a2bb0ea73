using System.Collections.Immutable;

namespace Prisarix.ObjectLib.Spatial.Plans;

/// <summary>What it takes to bring one surface's object set to its outline.</summary>
/// <remarks><para>
/// The floor counterpart of <see cref="PlanActions{TId}"/>: the two-surface
/// invariant reduced to plain collections. Apply order is erase, then
/// reshape, then create.
/// </para></remarks>
public sealed record FloorActions<TId>(
    ImmutableArray<TId> Erase,
    ImmutableArray<TId> Reshape,
    bool Create)
{
    /// <summary>
    /// Create counts as work, so a result with no ids but Create set is not empty.
    /// </summary>
    public bool IsEmpty => Erase.IsEmpty && Reshape.IsEmpty && !Create;
}
