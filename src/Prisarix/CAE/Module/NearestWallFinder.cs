/*
 * Finds the contour edge closest to a point on the plan, ignoring Z, and reports the distance
 * together with that edge's unit normal pointing into the contour. Find walks every edge of the
 * closed point list and scores each edge with CreateCandidate. It keeps the best edge through
 * IsCloserThan, then GetInwardNormal orients the winner's normal.
 */
using System;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Utils.Point3d;
using Prisarix.Utils;
using Prisarix.Utils.Segment;
using Prisarix.Extensions;

namespace Prisarix.CAE.Module;

[Component]
internal sealed class NearestWallFinder : INearestWallFinder
{
    private const double Epsilon = 1e-05;

    /// <inheritdoc/>
    public NearestWall? Find(IAcadContour contour, Point3d position)
    {
        Guard.ThrowIf.Argument.IsNull(contour, nameof(contour));

        var points = contour.CurvePnts;
        var planPosition = To2d(position);
        WallCandidate? nearest = null;

        for (var i = 0; i < points.Count; i++)
        {
            var start = To2d(points[i]);
            // The modulo wraps the last point back to the first, so the contour is treated as
            // closed.
            var end = To2d(points[(i + 1) % points.Count]);
            // Zero-length edges have no direction to normalize, so they are skipped. If the
            // contour is empty or every edge is degenerate, Find returns null.
            if (start.Equals(end, Epsilon))
            {
                continue;
            }

            var candidate = CreateCandidate(new Segment(start, end), planPosition);
            if (nearest is null || candidate.IsCloserThan(nearest.Value))
            {
                nearest = candidate;
            }
        }

        return nearest is null
            ? null
            : new NearestWall(
                nearest.Value.Distance,
                GetInwardNormal(nearest.Value, contour));
    }

    private static WallCandidate CreateCandidate(Segment wall, Point3d planPosition)
    {
        var direction = wall.Vector.Normalize();
        // The edge direction rotated 90° counter-clockwise, so a direction of (1,0) gives (0,1).
        var leftNormal = new Point3d(-direction.Y, direction.X, 0d);
        var vectorToWall = planPosition - wall.GetClosestPointTo(planPosition);

        return new WallCandidate(
            vectorToWall.Length(),
            vectorToWall * leftNormal,
            leftNormal);
    }

    private static Point3d GetInwardNormal(WallCandidate candidate, IAcadContour contour)
    {
        // A point lying on the edge has no side, so the contour winding decides instead: a
        // counter-clockwise contour has its interior on the left of each edge.
        var touchesWall = candidate.Distance <= Point3d.Tolerance;
        var isPositionLeftOfWall = touchesWall
            ? !contour.IsClockwise
            : candidate.SignedOffsetToLeft >= 0d;
        return isPositionLeftOfWall ? candidate.LeftNormal : -candidate.LeftNormal;
    }

    private static Point3d To2d(Point3d point)
    {
        return new Point3d(point.X, point.Y, 0d);
    }

    private readonly record struct WallCandidate(double Distance, double SignedOffsetToLeft, Point3d LeftNormal)
    {
        public bool IsCloserThan(WallCandidate other)
        {
            if (Distance.Less(other.Distance, Epsilon))
            {
                return true;
            }

            // Distances within Epsilon count as a tie. At a corner, both edges share the corner as
            // their closest point, and the edge with the larger perpendicular offset wins.
            return Distance.EqualsWithEpsilon(other.Distance, Epsilon)
                && Math.Abs(SignedOffsetToLeft).Greater(Math.Abs(other.SignedOffsetToLeft), Epsilon);
        }
    }
}
