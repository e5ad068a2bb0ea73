using System.Collections.Immutable;

using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ObjectLib.Spatial.Plans;

/// <summary>One plan shape with its elevation.</summary>
public sealed record PlanBody(PlaceBody Shape, double Elevation)
{
    /// <summary>The deterministic text of the shape and its elevation.</summary>
    public string Canon => Shape.Canon + "|" + Canonical.Number(Elevation);
}

/// <summary>A diff's outcome, expressed in the pair's own id vocabulary.</summary>
public sealed record PlanActions<TId>(
    ImmutableArray<TId> Erase,
    ImmutableArray<(TId Id, PlanItem Item)> Redraw,
    ImmutableArray<PlanItem> Add)
{
    /// <summary>
    /// Anew is not part of IsEmpty, so an instance can be empty and still carry Anew.
    /// </summary>
    public bool Anew { get; init; }

    /// <summary>
    /// Empty means all three lists are empty, and the caller then has nothing to apply.
    /// </summary>
    public bool IsEmpty => Erase.IsEmpty && Redraw.IsEmpty && Add.IsEmpty;
}
