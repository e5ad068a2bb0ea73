/*
 * Sits in front of the graphics generators for building model objects. Generate3D forwards to the
 * 3D generator. GeneratePlacement builds an IFC local placement located at the object's center,
 * with the object's own X and Z axes when it has a local transformation and the world axes
 * otherwise.
 */
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.Utils.Point3d;
using Xbim.Ifc4.Interfaces;

namespace Prisarix.IfcTools.Graphics;

internal sealed class IfcRepresentationManager {
    private readonly IfcModelObject3DGenerator _modelObject3DGenerator;



    public IfcRepresentationManager(IModelObjectColorProvider colorProvider) {
        _modelObject3DGenerator = new IfcModelObject3DGenerator(colorProvider);
    }

    public IIfcShapeRepresentation Generate3D(IBuildingModelObject modelObject, IIfcModelDecorator model) {
        return _modelObject3DGenerator.Generate3D(modelObject, model);
    }

    public IIfcLocalPlacement GeneratePlacement(IBuildingModelObject modelObject, IIfcModelDecorator model) {
        var point = model.CreatePoint(modelObject.Center.X, modelObject.Center.Y, modelObject.Center.Z);
        // No PlacementRelTo is set, so in IFC terms the placement is relative to the world
        // coordinate system unless a caller links it later.
        var result = model.InstanceFactory.LocalPlacement(_ => { });
        var axis2 = model.InstanceFactory.Axis2Placement3D(_ => { });
        axis2.Location = point;
        // RefDirection is the local X axis and Axis the local Z axis; IFC derives Y from these
        // two, so only these are set.
        if (modelObject.HasLocalTransformation) {
            axis2.RefDirection = model.CreateDirection(modelObject.AxisX);
            axis2.Axis = model.CreateDirection(modelObject.AxisZ);
        } else {
            axis2.RefDirection = model.CreateDirection(Point3d.AxeX);
            axis2.Axis = model.CreateDirection(Point3d.AxeZ);
        }

        result.RelativePlacement = axis2;
        return result;
    }
}
