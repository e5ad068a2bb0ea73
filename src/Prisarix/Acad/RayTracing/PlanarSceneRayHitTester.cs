/*
 * Tests reachability between points against walls and obstacles reduced to plan footprints with
 * height ranges. It falls back to the inherited WPF mesh hit test only when the model also holds
 * obstacles that could not be reduced. The constructor builds the plan occlusion sets from the
 * model and derives the zone bounds and the overlap flag from the main layer's contour.
 */
using System.Collections.Generic;
using System.Windows.Media.Media3D;

using Prisarix.Acad.Objects;
using Prisarix.Utils;
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.RayTracing;

/// <summary>Reachability test for planar scene geometry represented by simple 2.5D walls and obstacles.</summary>
public sealed class PlanarSceneRayHitTester : RayHitTester, IContourRayHitTester
{
    /// <summary>Creates a planar reachability test for the model built from a scene.</summary>
    /// <param name="scene">CAD scene that provides the zone contour and base plane.</param>
    /// <param name="model">Planar ray-hit model built for the same scene.</param>
    public PlanarSceneRayHitTester(RayHitScene scene, RayHitModel model)
        : base(model)
    {
        Guard.ThrowIf.Argument.IsNull(scene, nameof(scene));

        ContourPoints = scene.MainHitLayer.Contour.CurvePntsFromBasePoint;
        BasePoint = scene.MainHitLayer.Contour.GetBasePoint();
        _wallOcclusion = new(model.WallSegments);
        _obstacleOcclusion = new(model.ObstacleFootprints);
        _excludedAreas = new(model.ExcludedAreas);

        // Unreduced obstacles need the inherited WPF mesh test, so their bounds are cached as a
        // cheap prefilter and the tester reports that it cannot test outside the UI thread.
        if (model.UnreducedObstacleModels.Count > 0)
        {
            _unreducedObstacleBounds = GetModelBounds();
            CanTestOutsideUiThread = false;
        }
        else
        {
            CanTestOutsideUiThread = true;
        }

        ZoneBounds = BoundBox2d.FromPoints(ContourPoints, point => point.X, point => point.Y);
        // Must run after the obstacle occlusion and ContourPoints are set, because it reads both.
        NothingCanOverlap = IsNothingCanOverlap(scene, model);
    }

    /// <inheritdoc />
    public Point3d BasePoint { get; }

    /// <inheritdoc />
    public bool NothingCanOverlap { get; }

    /// <inheritdoc />
    public bool CanTestOutsideUiThread { get; }

    /// <inheritdoc />
    public IReadOnlyList<Point3d> ContourPoints { get; }

    /// <inheritdoc />
    public BoundBox2d ZoneBounds { get; }

    /// <inheritdoc />
    public bool IsPointInsideObstacle(Point3d point) => _obstacleOcclusion.Contains(point) || _excludedAreas.Contains(point);

    /// <inheritdoc />
    public override bool IsPointReachable(Point3d originPoint, Point3d testingPoint)
    {
        if (_wallOcclusion.IsBlocked(originPoint, testingPoint))
        {
            return false;
        }

        if (_obstacleOcclusion.IsBlocked(originPoint, testingPoint))
        {
            return false;
        }

        // With no unreduced obstacles, or when the segment misses their bounds, the plan tests are
        // final.
        if (CanTestOutsideUiThread || !SegmentClipper.IntersectsBounds(originPoint, testingPoint, _unreducedObstacleBounds))
        {
            return true;
        }

        return base.IsPointReachable(originPoint, testingPoint);
    }

    private bool IsNothingCanOverlap(RayHitScene scene, RayHitModel model)
    {
        if (scene.Layers.Count > 0)
        {
            return false;
        }

        // Nothing can overlap only when there are no extra layers, no obstacle footprints and no
        // unreduced models, and the main contour is transparent or convex.
        bool hasTallModels = !_obstacleOcclusion.IsEmpty || model.UnreducedObstacleModels.Count > 0;
        return (scene.MainHitLayer.IsTransparent || PolygonConvexityChecker.IsConvex(ContourPoints)) && !hasTallModels;
    }

    private readonly WallOcclusion2d _wallOcclusion;
    private readonly ObstacleOcclusion2d _obstacleOcclusion;
    private readonly ObstacleOcclusion2d _excludedAreas;
    /// <summary>
    /// Stays empty unless unreduced models exist, and it is read only in that case.
    /// </summary>
    private readonly Rect3D _unreducedObstacleBounds = Rect3D.Empty;
}
