/*
 * Builds the geometry of a model object in the CadLib database from its view parts. Each part is
 * sent to the factory registered for its type, the factory's cached or new views are reused, and
 * the views are placed through the object's axes combined with the model transformation set by
 * SetModelTransformationMatrix. A connector with no view parts gets line parts between its points
 * instead.
 */
using System;
using System.Collections.Generic;
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Point3d;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.Acad.ViewParts;
using Prisarix.Extensions;
using Prisarix.Utils;

namespace CadLibTools.ViewParts;

[ComponentAttribute(Singletone = false)]
internal sealed class CadLibViewGenerator : ICadLibViewGenerator
{
    /// <summary>
    /// Keyed by the exact runtime type of a view part; all types are registered in the constructor,
    /// and a type with no entry throws KeyNotFoundException at lookup.
    /// </summary>
    public Dictionary<Type, IViewPartRepresentationFactory> Factories { get; } = new();

    private Point3d ModelTransformAxisX { get; set; } = Point3d.AxeX;
    private Point3d ModelTransformAxisY { get; set; } = Point3d.AxeY;
    private Point3d ModelTransformAxisZ { get; set; } = Point3d.AxeZ;

    private readonly IModelObjectColorProvider _colorProvider;

    public CadLibViewGenerator(IModelObjectColorProvider colorProvider)
    {
        _colorProvider = colorProvider;
        RegisterFactories();
    }

    public void GenerateView(IBuildingModelObject modelObj ,ICwCadLibObject cadLibObject, ICwCadLibDatabase database)
    {
        
        modelObj.ViewParts.ForEach(vp => GenerateViewPartRepresentation(modelObj, vp, cadLibObject, database));

        // The points are taken into the connector's own coordinate system by inverting its
        // placement matrix, so that the later placement by center and axes puts the lines back
        // where they were. N points give N-1 lines.
        if (modelObj is ConnectorModel cm && modelObj.ViewParts.Count == 0)
        {
            for (var i = 1; i < cm.Points.Count; i++)
            {
                var mat = new Matrix3d();
                mat.SetToCoordinateSystem(modelObj.Center, modelObj.AxisX, modelObj.AxisY, modelObj.AxisZ);
                mat.Invert();

                var p1 = cm.Points[i - 1] * mat;
                var p2 = cm.Points[i] * mat;

                var lineVp = new LineViewPart(p1, p2, true, 0, 0, 0);
                GenerateViewPartRepresentation(modelObj, lineVp, cadLibObject, database);
            }
        }
    }

    public void SetModelTransformationMatrix(Point3d pos, Point3d axisX, Point3d axisY, Point3d axisZ)
    {
        ModelTransformOrigin = pos;
        ModelTransformAxisX = axisX;
        ModelTransformAxisY = axisY;
        ModelTransformAxisZ = axisZ;
    }
    
    private Point3d ModelTransformOrigin { get; set; }

    private void GenerateViewPartRepresentation(IBuildingModelObject modelObject, IViewPart viewPart , ICwCadLibObject cadLibObject, ICwCadLibDatabase database)
    {
        var factory = Factories[viewPart.GetType()];
        // Parts that are not rotated by the symbol are turned back by the angle from the object's
        // X axis to world X around Z; this changes the view part before the cache lookup, so the
        // rotated part is the one compared and stored.
        if (!viewPart.Is3DRotateByUgo)
        {
            var rot = modelObject.AxisX.AngleTo(Point3d.AxeX, Point3d.AxeZ);
            viewPart.Rotate(-rot ,0,0);
        }
        if (!factory.TryGetCached(viewPart, out var bodies))
        {
            //Colors
            var cValue = _colorProvider.GetColor(modelObject, viewPart);
            var cc = new Prisarix.Graphic.EntityGraphics.EntityColor(cValue.R, cValue.G, cValue.B);
            
            bodies = factory.Generate(modelObject, viewPart, cadLibObject, database, cc);

            factory.AddToCache(viewPart, bodies!);
        }
        // The object axes are combined with the model axes; the center is carried through the
        // model axes and shifted by the model origin. With the default model axes and origin the
        // object's own placement is kept unchanged.
        var objectTransform = new Matrix3D(modelObject.AxisX, modelObject.AxisY, modelObject.AxisZ);
        var modelTransform = new Matrix3D(ModelTransformAxisX, ModelTransformAxisY, ModelTransformAxisZ);

        var transform = objectTransform * modelTransform;
        
        var origin = modelTransform * modelObject.Center + ModelTransformOrigin;
        var axisX = transform * Point3d.AxeX;
        var axisY = transform * Point3d.AxeY;
        var axisZ = transform * Point3d.AxeZ;
        
        bodies?.ForEach(v => database.SetViewToObject(cadLibObject, v, origin, axisX, axisY, axisZ));
    }

    private void RegisterFactories()
    {
        Factories[typeof(BoxViewPart)] = new BoxViewPartRepresentationFactory();
        Factories[typeof(ConeViewPart)] = new ConeViewPartRepresentationFactory();
        Factories[typeof(SphereViewPart)] = new SphereViewPartRepresentationFactory();
        Factories[typeof(LineViewPart)] = new LineViewPartRepresentationFactory();
        Factories[typeof(SectionTraceViewPart)] = new SectionTraceViewPartRepresentationFactory();
        Factories[typeof(AcadEntityViewPart)] = new AcadEntityViewPartRepresentationFactory();
        Factories[typeof(GraphicsViewPart)] = new GraphicsViewPartRepresentationFactory();
    }
}
