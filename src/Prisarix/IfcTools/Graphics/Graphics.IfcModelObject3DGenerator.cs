/*
 * Builds the 3D shape representation of a building model object by passing it to an element or
 * connector generator, chosen by the object's runtime type. Both generators share one rendering
 * style generator and one layer generator, so a surface style or layer assignment created for an
 * element is reused for a connector with the same color or layer name.
 */
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.ObjectsStuff;
using Xbim.Ifc4.Interfaces;

namespace Prisarix.IfcTools.Graphics;

internal sealed class IfcModelObject3DGenerator {
    private readonly ElementModel3DGenerator _elementGenerator;
    private readonly ConnectorModel3DGenerator _connectorGenerator;


    public IfcModelObject3DGenerator(IModelObjectColorProvider colorProvider) {
        var styleGenerator = new RenderingStyleGenerator(colorProvider);
        var layerGenerator = new IfcLayerGenerator(colorProvider);

        _elementGenerator = new ElementModel3DGenerator(styleGenerator, layerGenerator);
        _connectorGenerator = new ConnectorModel3DGenerator(styleGenerator, layerGenerator);

    }

    public IIfcShapeRepresentation Generate3D(IBuildingModelObject modelObject, IIfcModelDecorator model) {
        // Casting to dynamic moves overload resolution to run time, which picks the InnerGenerate
        // overload for the object's actual type; an object that is neither an ElementModelBase nor
        // a ConnectorModel throws a runtime binder exception.
        return InnerGenerate((dynamic) modelObject, model);
    }

    private IIfcShapeRepresentation InnerGenerate(ElementModelBase buildingModel, IIfcModelDecorator model) {
        return _elementGenerator.Generate(buildingModel, model);
    }

    private IIfcShapeRepresentation InnerGenerate(ConnectorModel connectorModel, IIfcModelDecorator model) {
        return _connectorGenerator.Generate(connectorModel, model);
    }
}
