/*
 * Stores plan segments as four parallel coordinate arrays and answers two queries used by obstacle
 * occlusion. The first is whether the segment from one point to another crosses a stored segment;
 * the second is whether a point lies inside the closed contour the segments form.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Utils.Geometry;

namespace Prisarix.Acad.RayTracing;

/// <summary>Array-backed planar segments queried by occlusion intersection checks.</summary>
internal sealed class PlanarSegments
{
    /// <summary>
    /// A squared sine of the angle between ray and segment at or below this counts as parallel, an
    /// angle of about 1e-5 radians; zero-length rays or segments also land here and return false.
    /// </summary>
    private const double ParallelSquaredTolerance = 1.0000000000000002e-10;

    private readonly double[] _startX;
    private readonly double[] _startY;
    private readonly double[] _endX;
    private readonly double[] _endY;

    public PlanarSegments(ConstantList<WallSegment2d> segments)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(segments.IsValid, nameof(segments));

        Count = segments.Count;
        _startX = new double[Count];
        _startY = new double[Count];
        _endX = new double[Count];
        _endY = new double[Count];
        for (int index = 0; index < Count; index++)
        {
            WallSegment2d segment = segments[index];
            _startX[index] = segment.StartX;
            _startY[index] = segment.StartY;
            _endX[index] = segment.EndX;
            _endY[index] = segment.EndY;
        }
    }

    public int Count { get; }

    public double StartX(int index) => _startX[index];

    public double StartY(int index) => _startY[index];

    public double EndX(int index) => _endX[index];

    public double EndY(int index) => _endY[index];

    public bool TryGetCrossing(int index, double fromX, double fromY, double toX, double toY, out double rayFraction)
    {
        rayFraction = 0;

        double rayDeltaX = toX - fromX;
        double rayDeltaY = toY - fromY;
        double segmentDeltaX = _endX[index] - _startX[index];
        double segmentDeltaY = _endY[index] - _startY[index];
        double cross = (rayDeltaX * segmentDeltaY) - (rayDeltaY * segmentDeltaX);

        double rayLengthSquared = (rayDeltaX * rayDeltaX) + (rayDeltaY * rayDeltaY);
        double segmentLengthSquared = (segmentDeltaX * segmentDeltaX) + (segmentDeltaY * segmentDeltaY);
        if (cross * cross <= ParallelSquaredTolerance * rayLengthSquared * segmentLengthSquared)
        {
            return false;
        }

        double deltaX = _startX[index] - fromX;
        double deltaY = _startY[index] - fromY;
        // Solves from + t·ray = start + u·segment with 2D cross products; for a ray (0,0)→(2,0)
        // and a segment (1,−1)→(1,1), cross is 4, u = 2/4 = 0.5 and t = 2/4 = 0.5.
        double segmentFraction = ((deltaX * rayDeltaY) - (deltaY * rayDeltaX)) / cross;
        if (!Interval.Unit.Contains(segmentFraction))
        {
            return false;
        }

        double intersectionFraction = ((deltaX * segmentDeltaY) - (deltaY * segmentDeltaX)) / cross;
        // The segment fraction may touch its ends, but the ray fraction must lie strictly inside,
        // so a ray that only starts or ends on a stored segment does not count as crossing it.
        if (!Interval.Unit.ContainsStrictly(intersectionFraction))
        {
            return false;
        }

        rayFraction = intersectionFraction;
        return true;
    }

    /// <summary>Determines whether a point belongs to the closed contour on the floor plane.</summary>
    public bool IsInsideClosedContour(double pointX, double pointY)
    {
        bool isInside = false;
        for (int edge = 0; edge < Count; edge++)
        {
            // Even-odd test with a ray toward +X: only edges whose ends straddle the point's Y
            // count, which also skips horizontal edges and keeps the division below nonzero.
            if ((_startY[edge] > pointY) == (_endY[edge] > pointY))
            {
                continue;
            }

            double enterX = _startX[edge] + ((pointY - _startY[edge]) / (_endY[edge] - _startY[edge]) * (_endX[edge] - _startX[edge]));
            if (enterX > pointX)
            {
                isInside = !isInside;
            }
        }

        return isInside;
    }
}
