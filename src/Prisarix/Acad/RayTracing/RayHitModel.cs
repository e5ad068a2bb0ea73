/*
 * Holds the immutable inputs of a reachability test: WPF meshes for the mesh hit test and, for the
 * plan variant, wall segments, obstacle footprints, excluded areas and the obstacle meshes that
 * could not be reduced to footprints.
 */
using System.Windows.Media.Media3D;

using Prisarix.Collections.WriteProtected.Constant.List;

namespace Prisarix.Acad.RayTracing;

/// <summary>Collection of geometric objects that affect the reachability of points.</summary>
public sealed class RayHitModel
{
    public ConstantList<Model3D> Models { get; }

    public ConstantList<WallSegment2d> WallSegments { get; }

    public ConstantList<ObstacleFootprint2d> ObstacleFootprints { get; }

    /// <summary>
    /// As filled by RayHitModelParts, these meshes are also in Models; the plan tester runs the
    /// mesh test only when this list is non-empty.
    /// </summary>
    public ConstantList<Model3D> UnreducedObstacleModels { get; }

    public ConstantList<ObstacleFootprint2d> ExcludedAreas { get; }

    /// <summary>
    /// Mesh-only model in which every plan list is empty.
    /// </summary>
    public RayHitModel(ConstantList<Model3D> models)
        : this(models, ConstantList<WallSegment2d>.Empty, ConstantList<ObstacleFootprint2d>.Empty, ConstantList<Model3D>.Empty, ConstantList<ObstacleFootprint2d>.Empty)
    {
    }

    public RayHitModel(
        ConstantList<Model3D> models,
        ConstantList<WallSegment2d> wallSegments,
        ConstantList<ObstacleFootprint2d> obstacleFootprints,
        ConstantList<Model3D> unreducedObstacleModels,
        ConstantList<ObstacleFootprint2d> excludedAreas)
    {
        // Each list must be an initialized ConstantList; a default struct value is rejected here.
        Guard.ThrowIf.Argument.IsStructNotInitialized(models.IsValid, nameof(models));
        Guard.ThrowIf.Argument.IsStructNotInitialized(wallSegments.IsValid, nameof(wallSegments));
        Guard.ThrowIf.Argument.IsStructNotInitialized(obstacleFootprints.IsValid, nameof(obstacleFootprints));
        Guard.ThrowIf.Argument.IsStructNotInitialized(unreducedObstacleModels.IsValid, nameof(unreducedObstacleModels));
        Guard.ThrowIf.Argument.IsStructNotInitialized(excludedAreas.IsValid, nameof(excludedAreas));

        Models = models;
        WallSegments = wallSegments;
        ObstacleFootprints = obstacleFootprints;
        UnreducedObstacleModels = unreducedObstacleModels;
        ExcludedAreas = excludedAreas;
    }
}
