/*
 * Builds a RayHitModel from a scene by feeding the main layer, then each additional layer, into
 * one RayHitModelParts whose mode follows withPlanarView.
 */
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Graphic.Interfaces;
using Prisarix.Utils;

namespace Prisarix.Acad.RayTracing;

/// <summary>Converts an overall model and a set of containers into geometry for ray-hit testing.</summary>
[Component]
public sealed class SceneRayHitModelBuilder : BaseRayHitModelBuilder, ISceneRayHitModelBuilder
{
    public SceneRayHitModelBuilder(
        ICwCadDrawManager drawService,
        IMeshGeometry3DService meshGeometry3DService,
        IAcadDBSetter acadDBSetter,
        ICadScaleService cadScaleService,
        IPlanContourFootprintReader planContourReader)
        : base(drawService, meshGeometry3DService, acadDBSetter, cadScaleService, planContourReader)
    {
    }

    /// <inheritdoc />
    public RayHitModel CreateRayHitModel(RayHitScene scene, bool withPlanarView = false)
    {
        Guard.ThrowIf.Argument.IsNull(scene, nameof(scene));

        // The default false gives a mesh-only model with empty plan lists.
        RayHitModelParts parts = withPlanarView ? RayHitModelParts.WithPlanarView() : RayHitModelParts.ModelsOnly();
        // The main layer's base point is passed for every layer, the main layer first, so all
        // layers are placed against the same origin.
        var basePoint = scene.MainHitLayer.Contour.GetBasePoint();
        AddLayerGeometry(scene.MainHitLayer, basePoint, parts);

        foreach (RayHitLayer layer in scene.Layers)
        {
            AddLayerGeometry(layer, basePoint, parts);
        }

        return parts.ToModel();
    }
}
