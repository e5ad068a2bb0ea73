using Prisarix.Utils;

namespace Prisarix.Acad.RayTracing;

/// <summary>Factory that builds a planar reachability test for a scene.</summary>
[Component]
public sealed class PlanarSceneRayHitTesterFactory : IPlanarSceneRayHitTesterFactory
{
    private readonly ISceneRayHitModelBuilder _modelBuilder;

    /// <summary>Creates a planar scene test factory.</summary>
    /// <param name="modelBuilder">Builder that converts a scene into a planar ray-hit model.</param>
    public PlanarSceneRayHitTesterFactory(ISceneRayHitModelBuilder modelBuilder)
    {
        Guard.ThrowIf.Argument.IsNull(modelBuilder, nameof(modelBuilder));
        _modelBuilder = modelBuilder;
    }

    /// <inheritdoc />
    public IContourRayHitTester Create(RayHitScene scene) => new PlanarSceneRayHitTester(scene, _modelBuilder.CreateRayHitModel(scene, withPlanarView: true));
}
