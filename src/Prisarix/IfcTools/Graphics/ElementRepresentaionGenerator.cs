/*
 * Turns one building model object into a single IFC body shape representation. Generate creates
 * the representation, sets its context and marks it as solid body geometry. It then asks the
 * subclass for items for each view part and gives each item a style and a layer before adding it.
 * Subclasses supply only the per-view-part geometry and a fallback view part for objects that have
 * none.
 */
namespace Prisarix.IfcTools.Graphics
{
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Extensions;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Xbim.Ifc4.Interfaces;
    internal abstract class ElementRepresentaionGenerator
{
    private readonly RenderingStyleGenerator _renderingStyleGenerator;
    private readonly IfcLayerGenerator _layerGenerator;
    protected ElementRepresentaionGenerator(RenderingStyleGenerator renderingStyleGenerator,
        IfcLayerGenerator layerGenerator)
    {
        _renderingStyleGenerator = renderingStyleGenerator;
        _layerGenerator = layerGenerator;
    }
    public IIfcShapeRepresentation Generate(IBuildingModelObject modelObject, IIfcModelDecorator model)
    {
        var shapeRepresentation = model.InstanceFactory.ShapeRepresentation(x =>
        {
        });

        // The model context is set on the representation before any items are added to it.
        model.SetModelContext(shapeRepresentation);
        shapeRepresentation.RepresentationIdentifier = "Body";
        shapeRepresentation.RepresentationType = "SolidModel";
        // ToList copies the view parts, so appending the default one doesn't touch the object's
        // own collection.
        var viewParts = modelObject.ViewParts.ToList();
        if (viewParts.IsEmpty())
        {
            viewParts.Add(DefaultViewPart());
        }

        foreach (var viewPart in viewParts)
        {
            // A view part without a layer name takes the object's layer name before geometry,
            // style and layer are assigned, so the layer generator sees the inherited name.
            if (string.IsNullOrEmpty(viewPart.LayerName) && modelObject.Layer is not null)
            {
                viewPart.LayerName = modelObject.Layer.LayerName;
            }

            foreach (var representationItem in GenerateViewPartRepresentation(modelObject, viewPart, model))
            {
                // Style and layer are assigned per item, using both the model object and the view
                // part that produced that item.
                _renderingStyleGenerator.AssignStyleToItem(representationItem, modelObject, viewPart, model);
                _layerGenerator.AssignLayerToItem(representationItem, modelObject, viewPart, model);
                shapeRepresentation.Items.Add(representationItem);
            }
        }

        return shapeRepresentation;
    }
    protected abstract IEnumerable<IIfcRepresentationItem> GenerateViewPartRepresentation(
        IBuildingModelObject modelObject, IViewPart viewPart, IIfcModelDecorator model);
    protected abstract IViewPart DefaultViewPart();
}
}
