/*
 * Answers two questions against obstacle footprints extruded between a bottom and a top height:
 * whether any of them blocks the 3D segment between two points, and whether a point lies in one.
 * The constructor wraps each non-empty footprint in an ExtrudedObstacle, which holds the contour
 * as PlanarSegments along with its plan bounds and height interval. A blocking test cuts the
 * segment to the part inside the height range and projects that part onto the plan. It then
 * rejects by bounds, looks for a contour crossing, and finally checks whether the part lies inside
 * the contour.
 */
using System.Collections.Generic;
using System.Linq;

using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.RayTracing;

/// <summary>Occlusion test against vertically extruded obstacle footprints.</summary>
internal sealed partial class ObstacleOcclusion2d
{
    private readonly ExtrudedObstacle[] _obstacles;

    public ObstacleOcclusion2d(ConstantList<ObstacleFootprint2d> obstacles)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(obstacles.IsValid, nameof(obstacles));
        List<ExtrudedObstacle> extrudedObstacles = new(obstacles.Count);
        foreach (ObstacleFootprint2d footprint in obstacles)
        {
            // Footprints with no edges are dropped, so they never block, and IsEmpty stays true if
            // every footprint was empty.
            if (footprint.Edges.Count == 0)
            {
                continue;
            }

            extrudedObstacles.Add(new ExtrudedObstacle(footprint));
        }

        _obstacles = extrudedObstacles.ToArray();
    }

    public bool IsEmpty => _obstacles.Length == 0;

    public bool IsBlocked(Point3d originPoint, Point3d testingPoint)
    {
        // Returns on the first blocking obstacle; the order of obstacles does not change the
        // result.
        foreach (ExtrudedObstacle obstacle in _obstacles)
        {
            if (obstacle.IsBlocked(originPoint, testingPoint))
            {
                return true;
            }
        }

        return false;
    }

    public bool Contains(Point3d point)
    {
        foreach (ExtrudedObstacle obstacle in _obstacles)
        {
            if (obstacle.Contains(point))
            {
                return true;
            }
        }

        return false;
    }

    private sealed partial class ExtrudedObstacle
    {
        private readonly PlanarSegments _contour;
        private readonly BoundBox2d _contourBounds;
        private readonly Interval _heights;

        public ExtrudedObstacle(ObstacleFootprint2d footprint)
        {
            _contour = new PlanarSegments(footprint.Edges);
            _heights = new Interval(footprint.BottomZ, footprint.TopZ);
            // Bounds use only edge start points; for a closed contour, such as the footprint
            // reader builds, each end point is the next edge's start, so every vertex is covered.
            _contourBounds = BoundBox2d.FromPoints(footprint.Edges.AsReadOnly(), edge => edge.StartX, edge => edge.StartY);
        }

        public bool IsBlocked(Point3d originPoint, Point3d testingPoint)
        {
            Interval insideHeights = Interval.Unit;
            // Starting from the whole segment as fractions 0 to 1, this keeps only the fractions
            // whose Z lies in the height interval; no overlap means the segment passes above or
            // below the obstacle.
            if (!SegmentClipper.ClipToRange(originPoint.Z, testingPoint.Z - originPoint.Z, _heights, ref insideHeights))
            {
                return false;
            }

            double enterFraction = insideHeights.Minimum;
            double exitFraction = insideHeights.Maximum;
            double insideStartX = originPoint.X + (enterFraction * (testingPoint.X - originPoint.X));
            double insideStartY = originPoint.Y + (enterFraction * (testingPoint.Y - originPoint.Y));
            double insideEndX = originPoint.X + (exitFraction * (testingPoint.X - originPoint.X));
            double insideEndY = originPoint.Y + (exitFraction * (testingPoint.Y - originPoint.Y));

            if (!SegmentClipper.IntersectsInPlan(insideStartX, insideStartY, insideEndX, insideEndY, _contourBounds))
            {
                return false;
            }

            if (CrossesContour(insideStartX, insideStartY, insideEndX, insideEndY))
            {
                return true;
            }

            // No edge is crossed, so the clipped part lies wholly inside or wholly outside the
            // contour, and testing its start point decides which.
            return _contour.IsInsideClosedContour(insideStartX, insideStartY);
        }

        private bool CrossesContour(double fromX, double fromY, double toX, double toY)
        {
            for (int index = 0; index < _contour.Count; index++)
            {
                if (_contour.TryGetCrossing(index, fromX, fromY, toX, toY, out double _))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
