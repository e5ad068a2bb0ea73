/*
 * Collects scene geometry in builders and freezes it into a RayHitModel. It is created in one of
 * two modes. Models only keeps just meshes, while the planar view also keeps wall segments,
 * obstacle footprints and excluded areas.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Media3D;

using Prisarix.Collections.WriteProtected.Constant.List;

namespace Prisarix.Acad.RayTracing;

/// <summary>Accumulates geometric objects and planar occlusion data for a scene.</summary>
public sealed class RayHitModelParts
{
    private RayHitModelParts(bool buildsPlanarView) => BuildsPlanarView = buildsPlanarView;

    public static RayHitModelParts WithPlanarView() => new RayHitModelParts(true);

    public static RayHitModelParts ModelsOnly() => new RayHitModelParts(false);

    public bool BuildsPlanarView { get; }

    public void AddWalls(IReadOnlyList<Model3D> models, IReadOnlyList<WallSegment2d> segments)
    {
        _models.AddRange(models);
        // Wall meshes are always kept, but their plan segments only in the planar mode.
        if (BuildsPlanarView)
        {
            _wallSegments.AddRange(segments);
        }
    }

    public void AddObstacle(ObstacleFootprint2d? footprint, Func<Model3D> createGeometry)
    {
        // With a footprint in planar mode, the mesh factory is never called. Otherwise the mesh is
        // built, and in planar mode it is also listed as unreduced so the plan tester can fall
        // back to the mesh test.
        if (BuildsPlanarView && footprint != null)
        {
            _obstacleFootprints.Add(footprint);
        }
        else
        {
            Model3D geometry = createGeometry();
            _models.Add(geometry);
            if (BuildsPlanarView)
            {
                _unreducedObstacleModels.Add(geometry);
            }
        }
    }

    public void AddExcludedArea(ObstacleFootprint2d? footprint)
    {
        // Excluded areas exist only as footprints, so models-only mode and null footprints add
        // nothing.
        if (!BuildsPlanarView || footprint == null)
        {
            return;
        }

        _excludedAreas.Add(footprint);
    }

    public RayHitModel ToModel() => new(
        _models.MoveToConstant(),
        _wallSegments.MoveToConstant(),
        _obstacleFootprints.MoveToConstant(),
        _unreducedObstacleModels.MoveToConstant(),
        _excludedAreas.MoveToConstant());

    private ConstantList<Model3D>.Builder _models = ConstantList.CreateBuilder<Model3D>(0);
    private ConstantList<WallSegment2d>.Builder _wallSegments = ConstantList.CreateBuilder<WallSegment2d>(0);
    private ConstantList<ObstacleFootprint2d>.Builder _obstacleFootprints = ConstantList.CreateBuilder<ObstacleFootprint2d>(0);
    private ConstantList<Model3D>.Builder _unreducedObstacleModels = ConstantList.CreateBuilder<Model3D>(0);
    private ConstantList<ObstacleFootprint2d>.Builder _excludedAreas = ConstantList.CreateBuilder<ObstacleFootprint2d>(0);
}
