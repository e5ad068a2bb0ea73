/*
 * Chooses the layer and colour for building model objects. A view part that names a layer
 * overrides the object's own layer, and that layer is looked up on the owner's paper. Colours come
 * from the layer's RGB channels, cast to bytes. CwColor.None is used when no layer is available.
 */
using Prisarix.Acad.BuildingModel;
using Prisarix.Utils;

namespace Prisarix.Acad.ObjectsStuff;

[Component]
internal sealed class ModelObjectColorProvider : IModelObjectColorProvider
{
    private readonly IAcadLayerService _layerService;

    public ModelObjectColorProvider(IAcadLayerService layerService)
    {
        _layerService = layerService;
    }
    public AcadSystemLayer GetLayer(IBuildingModelObject buildingModelObject, IViewPart part)
    {
        if (!string.IsNullOrEmpty(part.LayerName))
        {
            // An empty or null layer name on the part means the object's own layer is used
            // instead.
            return _layerService.GetLayer(buildingModelObject.Owner.paperId, part.LayerName);
        }
        return buildingModelObject.Layer;
    }

    public CwColor GetColor(IBuildingModelObject buildingModelObject)
    {
        AcadSystemLayer? layer = buildingModelObject.Layer;
        if (layer != null)
        {
            return new CwColor((byte) layer.ColorR, (byte) layer.ColorG, (byte) layer.ColorB);
        }
        // An object with no layer gets CwColor.None rather than a fallback colour.
        return CwColor.None;
    }

    public CwColor GetColor(IBuildingModelObject buildingModelObject, IViewPart viewPart)
    {
        if (!string.IsNullOrEmpty(viewPart.LayerName))
        {
            var layer = _layerService.GetLayer(buildingModelObject.Owner.paperId, viewPart.LayerName);
            return layer == null ? CwColor.None : new CwColor((byte) layer.ColorR, (byte) layer.ColorG, (byte) layer.ColorB);
        }
        // With no named layer on the view part, the colour falls back to the object's own layer.
        return GetColor(buildingModelObject);
    }
}
