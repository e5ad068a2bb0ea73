/*
 * Groups IFC representation items into presentation layer assignments, with one assignment per
 * distinct layer name that the color provider returns. The first request for a name creates the
 * assignment and stores it in the map. Later items with that name are added to the same
 * assignment. When the provider returns no layer, the item is left unassigned.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.ObjectsStuff;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.PresentationOrganizationResource;

namespace Prisarix.IfcTools.Graphics;

internal sealed class IfcLayerGenerator {
    private readonly IModelObjectColorProvider _layerProvider;
    private readonly Dictionary<string, IIfcPresentationLayerAssignment> _layers = new();


    public IfcLayerGenerator(IModelObjectColorProvider layerProvider) {
        _layerProvider = layerProvider;
    }

    public void AssignLayerToItem(IfcLayeredItem item, IBuildingModelObject buildingModelObject, IViewPart part, IIfcModelDecorator model) {
        AssignLayerToItem(item, _layerProvider.GetLayer(buildingModelObject, part), model);
    }

    private void AssignLayerToItem(IfcLayeredItem item, AcadSystemLayer? layer, IIfcModelDecorator model) {
        if (layer is null)
            return;

        // The map uses the default string comparer, which is ordinal and case-sensitive, so
        // "Walls" and "walls" give two separate layer assignments.
        if (!_layers.TryGetValue(layer.LayerName, out var ifcLayer)) {
            ifcLayer = model.InstanceFactory.PresentationLayerAssignment(_ => { });
            ifcLayer.Name = new IfcLabel(layer.LayerName);
            _layers.Add(layer.LayerName, ifcLayer);
        }

        ifcLayer.AssignedItems.Add(item);
    }
}
