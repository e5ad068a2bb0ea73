// Stand-in for Xbim, written from the callers: a factory of new entities in a model, one method per entity.
using System;
using Xbim.Common;
using Xbim.Ifc4.Kernel;
using Xbim.Ifc4.ProductExtension;
using Xbim.Ifc4.SharedBldgElements;
using Xbim.Ifc4.SharedBldgServiceElements;
using Xbim.Ifc4.UtilityResource;
using Xbim.Ifc4.ActorResource;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.PropertyResource;
using Xbim.Ifc4.RepresentationResource;
using Xbim.Ifc4.GeometricConstraintResource;
using Xbim.Ifc4.GeometryResource;
using Xbim.Ifc4.GeometricModelResource;
using Xbim.Ifc4.TopologyResource;
using Xbim.Ifc4.ProfileResource;
using Xbim.Ifc4.PresentationOrganizationResource;
using Xbim.Ifc4.PresentationAppearanceResource;

namespace Xbim.Ifc4
{
    /// <summary>
    /// Creates entities in the model it was made for; each needs an open transaction.
    /// </summary>
    public sealed class Create
    {
        private readonly IModel _model;

        public Create(IModel model)
        {
            _model = model ?? throw new ArgumentNullException(nameof(model));
        }

        /// <summary>
        /// This stub can create only the entity types that have a method here, while the Xbim
        /// factory it imitates has one for every non-abstract entity type of the IFC4 schema.
        /// </summary>
        public IfcProject Project(Action<IfcProject> init = null) => _model.Instances.New(init);
        public IfcGroup Group(Action<IfcGroup> init = null) => _model.Instances.New(init);
        public IfcPropertySet PropertySet(Action<IfcPropertySet> init = null) => _model.Instances.New(init);
        public IfcRelAggregates RelAggregates(Action<IfcRelAggregates> init = null) => _model.Instances.New(init);
        public IfcRelNests RelNests(Action<IfcRelNests> init = null) => _model.Instances.New(init);
        public IfcRelDefinesByProperties RelDefinesByProperties(Action<IfcRelDefinesByProperties> init = null) => _model.Instances.New(init);
        public IfcRelDefinesByType RelDefinesByType(Action<IfcRelDefinesByType> init = null) => _model.Instances.New(init);
        public IfcRelAssignsToGroup RelAssignsToGroup(Action<IfcRelAssignsToGroup> init = null) => _model.Instances.New(init);
        public IfcRelContainedInSpatialStructure RelContainedInSpatialStructure(Action<IfcRelContainedInSpatialStructure> init = null) => _model.Instances.New(init);
        public IfcSite Site(Action<IfcSite> init = null) => _model.Instances.New(init);
        public IfcBuilding Building(Action<IfcBuilding> init = null) => _model.Instances.New(init);
        public IfcBuildingStorey BuildingStorey(Action<IfcBuildingStorey> init = null) => _model.Instances.New(init);
        public IfcSpace Space(Action<IfcSpace> init = null) => _model.Instances.New(init);
        public IfcOpeningElement OpeningElement(Action<IfcOpeningElement> init = null) => _model.Instances.New(init);
        public IfcSystem System(Action<IfcSystem> init = null) => _model.Instances.New(init);
        public IfcBuildingElementProxy BuildingElementProxy(Action<IfcBuildingElementProxy> init = null) => _model.Instances.New(init);
        public IfcDistributionElement DistributionElement(Action<IfcDistributionElement> init = null) => _model.Instances.New(init);
        public IfcDistributionFlowElement DistributionFlowElement(Action<IfcDistributionFlowElement> init = null) => _model.Instances.New(init);
        public IfcFlowSegment FlowSegment(Action<IfcFlowSegment> init = null) => _model.Instances.New(init);
        public IfcOwnerHistory OwnerHistory(Action<IfcOwnerHistory> init = null) => _model.Instances.New(init);
        public IfcApplication Application(Action<IfcApplication> init = null) => _model.Instances.New(init);
        public IfcPerson Person(Action<IfcPerson> init = null) => _model.Instances.New(init);
        public IfcOrganization Organization(Action<IfcOrganization> init = null) => _model.Instances.New(init);
        public IfcPersonAndOrganization PersonAndOrganization(Action<IfcPersonAndOrganization> init = null) => _model.Instances.New(init);
        public IfcSIUnit SIUnit(Action<IfcSIUnit> init = null) => _model.Instances.New(init);
        public IfcUnitAssignment UnitAssignment(Action<IfcUnitAssignment> init = null) => _model.Instances.New(init);
        public IfcPropertySingleValue PropertySingleValue(Action<IfcPropertySingleValue> init = null) => _model.Instances.New(init);
        public IfcGeometricRepresentationContext GeometricRepresentationContext(Action<IfcGeometricRepresentationContext> init = null) => _model.Instances.New(init);
        public IfcShapeRepresentation ShapeRepresentation(Action<IfcShapeRepresentation> init = null) => _model.Instances.New(init);
        public IfcProductDefinitionShape ProductDefinitionShape(Action<IfcProductDefinitionShape> init = null) => _model.Instances.New(init);
        public IfcLocalPlacement LocalPlacement(Action<IfcLocalPlacement> init = null) => _model.Instances.New(init);
        public IfcCartesianPoint CartesianPoint(Action<IfcCartesianPoint> init = null) => _model.Instances.New(init);
        public IfcDirection Direction(Action<IfcDirection> init = null) => _model.Instances.New(init);
        public IfcAxis1Placement Axis1Placement(Action<IfcAxis1Placement> init = null) => _model.Instances.New(init);
        public IfcAxis2Placement2D Axis2Placement2D(Action<IfcAxis2Placement2D> init = null) => _model.Instances.New(init);
        public IfcAxis2Placement3D Axis2Placement3D(Action<IfcAxis2Placement3D> init = null) => _model.Instances.New(init);
        public IfcPolyline Polyline(Action<IfcPolyline> init = null) => _model.Instances.New(init);
        public IfcCompositeCurve CompositeCurve(Action<IfcCompositeCurve> init = null) => _model.Instances.New(init);
        public IfcGeometricSet GeometricSet(Action<IfcGeometricSet> init = null) => _model.Instances.New(init);
        public IfcGeometricCurveSet GeometricCurveSet(Action<IfcGeometricCurveSet> init = null) => _model.Instances.New(init);
        public IfcExtrudedAreaSolid ExtrudedAreaSolid(Action<IfcExtrudedAreaSolid> init = null) => _model.Instances.New(init);
        public IfcRevolvedAreaSolid RevolvedAreaSolid(Action<IfcRevolvedAreaSolid> init = null) => _model.Instances.New(init);
        public IfcFaceBasedSurfaceModel FaceBasedSurfaceModel(Action<IfcFaceBasedSurfaceModel> init = null) => _model.Instances.New(init);
        public IfcFace Face(Action<IfcFace> init = null) => _model.Instances.New(init);
        public IfcFaceBound FaceBound(Action<IfcFaceBound> init = null) => _model.Instances.New(init);
        public IfcPolyLoop PolyLoop(Action<IfcPolyLoop> init = null) => _model.Instances.New(init);
        public IfcConnectedFaceSet ConnectedFaceSet(Action<IfcConnectedFaceSet> init = null) => _model.Instances.New(init);
        public IfcArbitraryClosedProfileDef ArbitraryClosedProfileDef(Action<IfcArbitraryClosedProfileDef> init = null) => _model.Instances.New(init);
        public IfcCircleProfileDef CircleProfileDef(Action<IfcCircleProfileDef> init = null) => _model.Instances.New(init);
        public IfcRectangleProfileDef RectangleProfileDef(Action<IfcRectangleProfileDef> init = null) => _model.Instances.New(init);
        public IfcTrapeziumProfileDef TrapeziumProfileDef(Action<IfcTrapeziumProfileDef> init = null) => _model.Instances.New(init);
        public IfcPresentationLayerAssignment PresentationLayerAssignment(Action<IfcPresentationLayerAssignment> init = null) => _model.Instances.New(init);
        public IfcStyledItem StyledItem(Action<IfcStyledItem> init = null) => _model.Instances.New(init);
        public IfcPresentationStyleAssignment PresentationStyleAssignment(Action<IfcPresentationStyleAssignment> init = null) => _model.Instances.New(init);
        public IfcSurfaceStyle SurfaceStyle(Action<IfcSurfaceStyle> init = null) => _model.Instances.New(init);
        public IfcSurfaceStyleShading SurfaceStyleShading(Action<IfcSurfaceStyleShading> init = null) => _model.Instances.New(init);
        public IfcSurfaceStyleRendering SurfaceStyleRendering(Action<IfcSurfaceStyleRendering> init = null) => _model.Instances.New(init);
        public IfcColourRgb ColourRgb(Action<IfcColourRgb> init = null) => _model.Instances.New(init);
    }
}
