/*
 * Produces body geometry for generic model objects by sending each view part to a factory chosen
 * by the view part's exact runtime type. The constructor registers the factories once. For each
 * view part, the factory is first asked for cached items and generates new ones only on a miss,
 * which it then caches. For objects with a local transformation, the view part may be rotated
 * before that cache lookup.
 */
namespace Prisarix.IfcTools.Graphics
{
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.IfcTools.Graphics.ViewPartFactories;
using Prisarix.Utils.Point3d;
using Xbim.Ifc4.Interfaces;
    internal sealed class ElementModel3DGenerator : ElementRepresentaionGenerator
{
    /// <summary>
    /// This dictionary is public and mutable, so callers can add or replace factories after
    /// construction.
    /// </summary>
    public Dictionary<Type, IViewPartRepresentationFactory> Factories { get; } = new();
    public ElementModel3DGenerator(RenderingStyleGenerator renderingStyleGenerator, IfcLayerGenerator layerGenerator) 
        : base(renderingStyleGenerator, layerGenerator)
    {
        RegisterFactories(renderingStyleGenerator);
    }
    protected override IEnumerable<IIfcRepresentationItem> GenerateViewPartRepresentation(IBuildingModelObject modelObject,
        IViewPart viewPart, IIfcModelDecorator model)
    {
        // The lookup uses the exact type, so an unregistered subclass of a registered view part
        // type throws KeyNotFoundException.
        var factory = Factories[viewPart.GetType()];
        // If the object has a local transformation and the view part isn't already rotated by the
        // object, the view part is rotated by minus the angle from the object's X axis to the
        // global X axis, measured around Z. This changes the view part itself.
        if (!viewPart.Is3DRotateByUgo && modelObject.HasLocalTransformation)
        {
            var angle = modelObject.AxisX.AngleTo(Point3d.AxeX, Point3d.AxeZ);
            viewPart.Rotate(-angle, 0, 0);
        }

        // The cache is checked after the rotation, so lookup and storage both see the rotated view
        // part.
        if (!factory.TryGetCached(viewPart, out var representationItems))
        {
            representationItems = factory.Generate(viewPart, model);
            factory.AddToCache(viewPart, representationItems);
        }

        return representationItems;
    }
    protected override IViewPart DefaultViewPart()
    {
        return new SphereViewPart(new Point3d(0, 0, 0), 20, string.Empty);
    }
    /// <summary>
    /// Assigning by index means a repeated key would overwrite the earlier factory rather than
    /// throw.
    /// </summary>
    private void RegisterFactories(RenderingStyleGenerator renderingStyleGenerator)
    {
        Factories[typeof(BoxViewPart)] = new BoxViewPartRepresentationFactory();
        Factories[typeof(ConeViewPart)] = new ConeViewPartRepresentationFactory();
        Factories[typeof(SphereViewPart)] = new SphereViewPartRepresentationFactory();
        Factories[typeof(LineViewPart)] = new LineViewPartRepresentationFactory();
        Factories[typeof(SectionTraceViewPart)] = new SectionTraceViewPartRepresentationFactory();
        Factories[typeof(Prisarix.Acad.ViewParts.AcadEntityViewPart)] = new AcadEntityViewPartRepresentationFactory();
        Factories[typeof(Prisarix.Acad.ViewParts.GraphicsViewPart)] = new GraphicsViewPartRepresentationFactory(renderingStyleGenerator);
    }
}
}
