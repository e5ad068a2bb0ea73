/*
 * Builds the body geometry of a connector as a chain of extruded solids. The view part's section
 * item becomes a profile. Each consecutive pair of points along the connector becomes one
 * extrusion, or each pair of the view part's curve points when it has any. All points are shifted
 * so that the first one lies at the origin.
 */
namespace Prisarix.IfcTools.Graphics
{
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.IfcTools.Graphics.ViewPartFactories;
using Prisarix.Utils.Point3d;
using Xbim.Ifc4.Interfaces;
    internal sealed class ConnectorModel3DGenerator : ElementRepresentaionGenerator
{
    private readonly ExtrudedAreaSolidFactory _solidCreator;
    private readonly SectionItemProfileGenerator _profileGenerator;
    public ConnectorModel3DGenerator(RenderingStyleGenerator renderingStyleGenerator, IfcLayerGenerator layerGenerator)
        : base(renderingStyleGenerator, layerGenerator)
    {
        _solidCreator = new ExtrudedAreaSolidFactory();
        _profileGenerator = new SectionItemProfileGenerator();
    }
    protected override IEnumerable<IIfcRepresentationItem> GenerateViewPartRepresentation(IBuildingModelObject modelObject,
        IViewPart viewPart, IIfcModelDecorator model)
    {
        // These are direct casts, so they throw InvalidCastException if this generator gets
        // anything other than a ConnectorModel with a SectionTraceViewPart.
        var connectorModel = (ConnectorModel)modelObject;
        var sectionTraceViewPart = (SectionTraceViewPart)viewPart;
        IReadOnlyList<Point3d> points = connectorModel.Points;
        var profileInfo = _profileGenerator.GenerateProfile(sectionTraceViewPart.SectionItem, sectionTraceViewPart.AlphaRot, model);
        // When the view part has curve points, they replace the connector's own points entirely.
        if (sectionTraceViewPart.CurvePoints.Any())
        {
            points = sectionTraceViewPart.CurvePoints.AsReadOnly();
        }

        // Every point is made relative to points[0]; e.g. (5,0,0),(5,10,0) become
        // (0,0,0),(0,10,0), giving one solid of depth 10. An empty or single-point list yields no
        // solids.
        return _solidCreator.CreateExtrudedSolid(profileInfo.Profile,
            points.Select(p => p - points[0]).ToList().AsReadOnly(), model);
    }
    protected override IViewPart DefaultViewPart()
    {
        // The base class falls back to this when the connector has no view parts of its own.
        return new SectionTraceViewPart(true)
        {
            SectionItem = new CircleSectionItem(10.0)
        };
    }
}
}
