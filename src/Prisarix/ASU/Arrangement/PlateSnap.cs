using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.ASU.Arrangement;

/// <summary>Snapping a part on the plate.</summary>
internal static class PlateSnap
{
    /// <summary>
    /// Snaps the part of the placement: on each axis to the nearest edge of another detail
    /// or of a rectangle it stands inside, within reach; otherwise to a whole step from the
    /// row origin. The vertical axis is snapped only when the origin gives a bottom.
    /// </summary>
    /// <param name="at">The rectangle of the part.</param>
    /// <param name="beside">The rectangles of the details standing beside.</param>
    /// <param name="inside">The rectangles of the details standing inside.</param>
    /// <param name="reach">How far an edge is looked for, in millimetres.</param>
    /// <param name="origin">The origin of the row.</param>
    /// <param name="allowed">Whether the part may be placed at a rectangle.</param>
    /// <returns>The rectangle of the part, the lines of the plate it was snapped to.</returns>
    public static PartLanding Land(PlateRect at, ImmutableArray<PlateRect> beside,
        ImmutableArray<PlateRect> inside, double reach, RowOrigin origin,
        Func<PlateRect, bool> allowed)
    {
        Guard.ThrowIf.Argument.IsNull(allowed);

        // Each candidate Left is tested on the whole rectangle, so the allowed check sees the part
        // as it would stand.
        bool offered(double left) => allowed(at with { Left = left });
        var across = Nearest(at, true, beside, inside, reach, offered);

        var placed = at with
        {
            Left = across?.Edge ?? Whole(at.Left, origin.Left, offered)
        };

        // With no bottom in the origin, the vertical position is left as it was and no vertical
        // line is reported.
        if (origin.Bottom is not double bottomline)
        {
            return new(placed, across?.Line, null, true);
        }

        // The vertical check uses the rectangle already moved across, so both axes are judged
        // together.
        bool below(double bottom) => allowed(placed with { Bottom = bottom });
        var up = Nearest(placed, false, beside, inside, reach, below);

        var located = placed with
        {
            Bottom = up?.Edge ?? Whole(placed.Bottom, bottomline, below)
        };

        return new(located, across?.Line, up?.Line, true);
    }

    /// <summary>
    /// Looks for the allowed position of the part's low edge nearest to where it is, within
    /// reach, among the lines of the details beside and of those it stands inside.
    /// </summary>
    private static Snap? Nearest(PlateRect at, bool inX,
        ImmutableArray<PlateRect> beside, ImmutableArray<PlateRect> inside,
        double reach, Func<double, bool> allowed)
    {
        var (low, high) = Span(at, inX);
        var size = inX ? at.Width : at.Height;
        Snap? best = null;

        var lines = beside.SelectMany(other => LinesBeside(at, other, inX))
            .Concat(inside.SelectMany(other => LinesInside(other, inX)));

        foreach (var (at_, forEnd) in lines)
        {
            // A line for the far edge is turned into a low edge by taking off the part size; a
            // line at 500 for a part 120 wide puts the low edge at 380.
            var edge = forEnd ? at_ - size : at_;
            var distance = Math.Abs(edge - low);

            if (distance > reach)
            {
                continue;
            }

            // Only a strictly nearer edge replaces the best; on a tie the first line found stays.
            if (best is { } was && distance >= Math.Abs(was.Edge - low))
            {
                continue;
            }

            // A nearer position that is not allowed is skipped, and a farther allowed one may
            // still win.
            if (allowed(edge))
            {
                best = new(edge, at_);
            }
        }

        return best;
    }

    /// <summary>
    /// Rounds an edge to a whole step off the origin, when that position is allowed;
    /// otherwise the edge stays.
    /// </summary>
    private static double Whole(double edge, double origin, Func<double, bool> allowed)
    {
        // Steps are whole millimetres from the origin: an edge at 103.6 from origin 10.2 becomes
        // 104.2.
        var whole = origin + Math.Round(edge - origin);
        return allowed(whole) ? whole : edge;
    }

    /// <summary>
    /// The places an edge of the part can stand by the other detail: when the two overlap
    /// across the axis, only against its outside; otherwise also in line with its edges.
    /// </summary>
    private static IEnumerable<Line> LinesBeside(PlateRect at, PlateRect other, bool inX)
    {
        var (mine, yours) = Span(other, inX);
        var (low, high) = Span(at, !inX);
        var (lowOther, highOther) = Span(other, !inX);
        // Overlap across the axis must exceed 0.01 so that details only touching edge to edge are
        // not taken as crossing.
        var crosses = Math.Min(high, highOther) - Math.Max(low, lowOther) > 0.01;

        if (crosses)
        {
            // When they cross, the part may only stand flush outside: its low edge on the other's
            // high edge, or its far edge on the other's low edge.
            return new Line[] { new(yours, false), new(mine, true) };
        }

        return new Line[] { new(mine, false), new(yours, false), new(mine, true), new(yours, true) };
    }

    /// <summary>The places an edge of the part can stand by its standing inside the rectangle.</summary>
    private static IEnumerable<Line> LinesInside(PlateRect other, bool inX)
    {
        var (edge, far) = Span(other, inX);
        // Inside a rectangle the part may sit against either inner wall: low edge on the low side,
        // far edge on the high side.
        return new Line[] { new(edge, false), new(far, true) };
    }

    private static (double low, double high) Span(PlateRect rect, bool inX) =>
        inX ? (rect.Left, rect.Right) : (rect.Bottom, rect.Top);

    /// <summary>A line on the plate an edge of a part can stand on.</summary>
    /// <param name="At">The line the edge stands on.</param>
    /// <param name="ForEnd">Whether the edge is the far one by the size of the part.</param>
    private readonly record struct Line(double At, bool ForEnd);

    /// <summary>The pick of an edge: where the part stands, the line it stands on.</summary>
    /// <param name="Edge">The place of the edge of the part.</param>
    /// <param name="Line">The line of the plate.</param>
    private readonly record struct Snap(double Edge, double Line);
}
