using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Common.Guard;

namespace Prisarix.ASU.Core.ProjectModel.Arrangements;

/// <summary>
/// Landing a part near a sticking edge: its edges line up with a neighbour's edges or a
/// plate wall, first along the sides, then along the bottom.
/// </summary>
internal static class PlateSnap
{
    /// <summary>
    /// The landed part. <paramref name="beside"/> are neighbouring parts whose edges the
    /// part's edges snap to. <paramref name="inside"/> is the plate, whose walls the edges
    /// snap to. <paramref name="reach"/> is how far a miss may be off and still snap.
    /// </summary>
    public static PartLanding Land(
        PlateRect at, ImmutableArray<PlateRect> beside, ImmutableArray<PlateRect> inside,
        double reach, bool keepBottom, Func<PlateRect, bool> allowed)
    {
        Guard.ThrowIf.Argument.IsNull(allowed);

        (double dx, double? snapped) = Nearest(at, true, beside: beside, inside, reach,
            shift => allowed(at with { Left = at.Left + shift }));
        // Later snaps start from this shifted rect, so the bottom pass measures from the part
        // after its side move.
        at = at with { Left = at.Left + dx };

        // With keepBottom only the sides snap; the bottom stays where it landed and no bottom line
        // is reported.
        if (keepBottom)
            return new PartLanding(at, snapped, null);

        (double dy, double? snappedBottom) = Nearest(at, false, beside, inside, reach,
            shift => allowed(at with { Bottom = at.Bottom + shift }));
        return new PartLanding(at with { Bottom = at.Bottom + dy }, snapped, snappedBottom);
    }

    /// <summary>
    /// The nearest line to any edge of <paramref name="at"/> along one axis, by how far the
    /// part would shift to reach it — 0 and no snap if none is in reach.
    /// </summary>
    private static (double Shift, double? Snapped) Nearest(
        PlateRect at, bool inX, ImmutableArray<PlateRect> beside,
        ImmutableArray<PlateRect> inside, double reach, Func<double, bool> allowed)
    {
        (double low, double high) = Span(at, inX);
        (double Shift, double? Snapped) best = (0, null);

        foreach (Line target in beside.SelectMany(other => LinesBeside(at, other, inX))
            .Concat(inside.SelectMany(other => LinesInside(other, inX))))
        {
            // A line marked ForEnd is matched by the part's high edge, others by its low edge.
            // Example: low 10, high 30, line at 33 for the end gives a shift of 3.
            double shift = target.At - (target.ForEnd ? high : low);
            if (Math.Abs(shift) > reach)
                continue;
            // A later line only wins when strictly nearer, so on a tie the first line in reach is
            // kept.
            if (best.Snapped != null && Math.Abs(shift) >= Math.Abs(best.Shift))
                continue;
            // The allowed check runs last, so it is only asked about shifts that could win.
            if (!allowed(shift))
                continue;
            best = (shift, target.At);
        }

        return best;
    }

    /// <summary>
    /// Edge lines of <paramref name="other"/> that the landed part could snap to. A
    /// neighbour that overlaps it across the axis may only be butted against; one that
    /// does not may also run flush with it.
    /// </summary>
    private static IEnumerable<Line> LinesBeside(PlateRect at, PlateRect other, bool inX)
    {
        (double otherLow, double otherHigh) = Span(other, inX);
        (double ownLow, double ownHigh) = Span(at, !inX);
        (double otherBottom, double otherTop) = Span(other, !inX);

        // Spans must share more than 0.01 across the axis to count as overlapping, so parts that
        // merely touch are treated as apart.
        bool overlap = Math.Min(ownHigh, otherTop) - Math.Max(ownBottom(), otherBottom) > 0.01;
        if (overlap)
            return [new Line(otherHigh, false), new Line(otherLow, true)];
        return
        [
            new Line(otherLow, false), new Line(otherHigh, false),
            new Line(otherLow, true), new Line(otherHigh, true),
        ];

        double ownBottom() => ownLow;
    }

    /// <summary>The plate's walls inward.</summary>
    private static IEnumerable<Line> LinesInside(PlateRect other, bool inX)
    {
        (double low, double high) = Span(other, inX);
        // Walls pull inward only: the low wall meets the part's low edge, the high wall its high
        // edge.
        return [new Line(low, false), new Line(high, true)];
    }

    private static (double Low, double High) Span(PlateRect rect, bool inX) =>
        inX ? (rect.Left, rect.Right) : (rect.Bottom, rect.Top);

    private readonly record struct Line(double At, bool ForEnd);
}
