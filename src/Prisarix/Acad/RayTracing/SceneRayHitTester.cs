using System.Collections.Generic;

using Prisarix.Utils;
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.RayTracing;

/// <summary>Reachability test executed with geometry built from a scene.</summary>
public sealed class SceneRayHitTester : RayHitTester, IContourRayHitTester
{
    /// <summary>Creates a geometry-based test for the model built from a scene.</summary>
    /// <param name="scene">CAD scene that provides the zone contour and base plane.</param>
    /// <param name="model">Geometry model built for the same scene.</param>
    public SceneRayHitTester(RayHitScene scene, RayHitModel model)
        : base(model)
    {
        Guard.ThrowIf.Argument.IsNull(scene, nameof(scene));

        ContourPoints = scene.MainHitLayer.Contour.CurvePntsFromBasePoint;
        BasePoint = scene.MainHitLayer.Contour.GetBasePoint();
    }

    /// <inheritdoc />
    public Point3d BasePoint { get; }

    /// <inheritdoc />
    public bool NothingCanOverlap => false;

    /// <inheritdoc />
    public bool CanTestOutsideUiThread => false;

    /// <inheritdoc />
    public IReadOnlyList<Point3d> ContourPoints { get; }

    /// <inheritdoc />
    public BoundBox2d ZoneBounds
    {
        get
        {
            var bounds = GetModelBounds();
            // Empty bounds map to a default box. Z is ignored.
            return bounds.IsEmpty ? default : new(bounds.X, bounds.Y, bounds.X + bounds.SizeX, bounds.Y + bounds.SizeY);
        }
    }

    /// <inheritdoc />
    public bool IsPointInsideObstacle(Point3d point) => false;
}
