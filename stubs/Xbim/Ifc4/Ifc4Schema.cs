// Stand-in for Xbim, written from the callers: the order of the explicit attributes of each entity, as the STEP file lists them.
using System;
using System.Collections.Generic;

namespace Xbim.Ifc4
{
    /// <summary>
    /// The STEP name and the attribute order of each entity; "*" marks a derived attribute.
    /// Attributes that no caller sets stay in their place and are written as $.
    /// </summary>
    internal static class Ifc4Schema
    {
        internal static readonly Dictionary<Type, string[]> Attributes = new Dictionary<Type, string[]>
        {
            [typeof(Xbim.Ifc4.Kernel.IfcProject)] = new[] { "GlobalId", "OwnerHistory", "Name", "Description", "ObjectType", "LongName", "Phase", "RepresentationContexts", "UnitsInContext" },
            [typeof(Xbim.Ifc4.Kernel.IfcGroup)] = new[] { "GlobalId", "OwnerHistory", "Name", "Description", "ObjectType" },
            [typeof(Xbim.Ifc4.Kernel.IfcPropertySet)] = new[] { "GlobalId", "OwnerHistory", "Name", "Description", "HasProperties" },
            [typeof(Xbim.Ifc4.Kernel.IfcRelAggregates)] = new[] { "GlobalId", "OwnerHistory", "Name", "Description", "RelatingObject", "RelatedObjects" },
            [typeof(Xbim.Ifc4.Kernel.IfcRelNests)] = new[] { "GlobalId", "OwnerHistory", "Name", "Description", "RelatingObject", "RelatedObjects" },
            [typeof(Xbim.Ifc4.Kernel.IfcRelDefinesByProperties)] = new[] { "GlobalId", "OwnerHistory", "Name", "Description", "RelatedObjects", "RelatingPropertyDefinition" },
            [typeof(Xbim.Ifc4.Kernel.IfcRelDefinesByType)] = new[] { "GlobalId", "OwnerHistory", "Name", "Description", "RelatedObjects", "RelatingType" },
            [typeof(Xbim.Ifc4.Kernel.IfcRelAssignsToGroup)] = new[] { "GlobalId", "OwnerHistory", "Name", "Description", "RelatedObjects", "RelatedObjectsType", "RelatingGroup" },
            [typeof(Xbim.Ifc4.ProductExtension.IfcRelContainedInSpatialStructure)] = new[] { "GlobalId", "OwnerHistory", "Name", "Description", "RelatedElements", "RelatingStructure" },
            [typeof(Xbim.Ifc4.ProductExtension.IfcSite)] = new[] { "GlobalId", "OwnerHistory", "Name", "Description", "ObjectType", "ObjectPlacement", "Representation", "LongName", "CompositionType", "RefLatitude", "RefLongitude", "RefElevation", "LandTitleNumber", "SiteAddress" },
            [typeof(Xbim.Ifc4.ProductExtension.IfcBuilding)] = new[] { "GlobalId", "OwnerHistory", "Name", "Description", "ObjectType", "ObjectPlacement", "Representation", "LongName", "CompositionType", "ElevationOfRefHeight", "ElevationOfTerrain", "BuildingAddress" },
            [typeof(Xbim.Ifc4.ProductExtension.IfcBuildingStorey)] = new[] { "GlobalId", "OwnerHistory", "Name", "Description", "ObjectType", "ObjectPlacement", "Representation", "LongName", "CompositionType", "Elevation" },
            [typeof(Xbim.Ifc4.ProductExtension.IfcSpace)] = new[] { "GlobalId", "OwnerHistory", "Name", "Description", "ObjectType", "ObjectPlacement", "Representation", "LongName", "CompositionType", "PredefinedType", "ElevationWithFlooring" },
            [typeof(Xbim.Ifc4.ProductExtension.IfcOpeningElement)] = new[] { "GlobalId", "OwnerHistory", "Name", "Description", "ObjectType", "ObjectPlacement", "Representation", "Tag", "PredefinedType" },
            [typeof(Xbim.Ifc4.ProductExtension.IfcSystem)] = new[] { "GlobalId", "OwnerHistory", "Name", "Description", "ObjectType" },
            [typeof(Xbim.Ifc4.SharedBldgElements.IfcBuildingElementProxy)] = new[] { "GlobalId", "OwnerHistory", "Name", "Description", "ObjectType", "ObjectPlacement", "Representation", "Tag", "PredefinedType" },
            [typeof(Xbim.Ifc4.SharedBldgServiceElements.IfcDistributionElement)] = new[] { "GlobalId", "OwnerHistory", "Name", "Description", "ObjectType", "ObjectPlacement", "Representation", "Tag" },
            [typeof(Xbim.Ifc4.SharedBldgServiceElements.IfcDistributionFlowElement)] = new[] { "GlobalId", "OwnerHistory", "Name", "Description", "ObjectType", "ObjectPlacement", "Representation", "Tag" },
            [typeof(Xbim.Ifc4.SharedBldgServiceElements.IfcFlowSegment)] = new[] { "GlobalId", "OwnerHistory", "Name", "Description", "ObjectType", "ObjectPlacement", "Representation", "Tag" },
            [typeof(Xbim.Ifc4.UtilityResource.IfcOwnerHistory)] = new[] { "OwningUser", "OwningApplication", "State", "ChangeAction", "LastModifiedDate", "LastModifyingUser", "LastModifyingApplication", "CreationDate" },
            [typeof(Xbim.Ifc4.UtilityResource.IfcApplication)] = new[] { "ApplicationDeveloper", "Version", "ApplicationFullName", "ApplicationIdentifier" },
            [typeof(Xbim.Ifc4.ActorResource.IfcPerson)] = new[] { "Identification", "FamilyName", "GivenName", "MiddleNames", "PrefixTitles", "SuffixTitles", "Roles", "Addresses" },
            [typeof(Xbim.Ifc4.ActorResource.IfcOrganization)] = new[] { "Identification", "Name", "Description", "Roles", "Addresses" },
            [typeof(Xbim.Ifc4.ActorResource.IfcPersonAndOrganization)] = new[] { "ThePerson", "TheOrganization", "Roles" },
            [typeof(Xbim.Ifc4.MeasureResource.IfcSIUnit)] = new[] { "*Dimensions", "UnitType", "Prefix", "Name" },
            [typeof(Xbim.Ifc4.MeasureResource.IfcUnitAssignment)] = new[] { "Units" },
            [typeof(Xbim.Ifc4.PropertyResource.IfcPropertySingleValue)] = new[] { "Name", "Description", "NominalValue", "Unit" },
            [typeof(Xbim.Ifc4.RepresentationResource.IfcGeometricRepresentationContext)] = new[] { "ContextIdentifier", "ContextType", "CoordinateSpaceDimension", "Precision", "WorldCoordinateSystem", "TrueNorth" },
            [typeof(Xbim.Ifc4.RepresentationResource.IfcShapeRepresentation)] = new[] { "ContextOfItems", "RepresentationIdentifier", "RepresentationType", "Items" },
            [typeof(Xbim.Ifc4.RepresentationResource.IfcProductDefinitionShape)] = new[] { "Name", "Description", "Representations" },
            [typeof(Xbim.Ifc4.GeometricConstraintResource.IfcLocalPlacement)] = new[] { "PlacementRelTo", "RelativePlacement" },
            [typeof(Xbim.Ifc4.GeometryResource.IfcCartesianPoint)] = new[] { "Coordinates" },
            [typeof(Xbim.Ifc4.GeometryResource.IfcDirection)] = new[] { "DirectionRatios" },
            [typeof(Xbim.Ifc4.GeometryResource.IfcAxis1Placement)] = new[] { "Location", "Axis" },
            [typeof(Xbim.Ifc4.GeometryResource.IfcAxis2Placement2D)] = new[] { "Location", "RefDirection" },
            [typeof(Xbim.Ifc4.GeometryResource.IfcAxis2Placement3D)] = new[] { "Location", "Axis", "RefDirection" },
            [typeof(Xbim.Ifc4.GeometryResource.IfcPolyline)] = new[] { "Points" },
            [typeof(Xbim.Ifc4.GeometryResource.IfcCompositeCurve)] = new[] { "Segments", "SelfIntersect" },
            [typeof(Xbim.Ifc4.GeometricModelResource.IfcGeometricSet)] = new[] { "Elements" },
            [typeof(Xbim.Ifc4.GeometricModelResource.IfcGeometricCurveSet)] = new[] { "Elements" },
            [typeof(Xbim.Ifc4.GeometricModelResource.IfcExtrudedAreaSolid)] = new[] { "SweptArea", "Position", "ExtrudedDirection", "Depth" },
            [typeof(Xbim.Ifc4.GeometricModelResource.IfcRevolvedAreaSolid)] = new[] { "SweptArea", "Position", "Axis", "Angle" },
            [typeof(Xbim.Ifc4.GeometricModelResource.IfcFaceBasedSurfaceModel)] = new[] { "FbsmFaces" },
            [typeof(Xbim.Ifc4.TopologyResource.IfcFace)] = new[] { "Bounds" },
            [typeof(Xbim.Ifc4.TopologyResource.IfcFaceBound)] = new[] { "Bound", "Orientation" },
            [typeof(Xbim.Ifc4.TopologyResource.IfcPolyLoop)] = new[] { "Polygon" },
            [typeof(Xbim.Ifc4.TopologyResource.IfcConnectedFaceSet)] = new[] { "CfsFaces" },
            [typeof(Xbim.Ifc4.ProfileResource.IfcArbitraryClosedProfileDef)] = new[] { "ProfileType", "ProfileName", "OuterCurve" },
            [typeof(Xbim.Ifc4.ProfileResource.IfcCircleProfileDef)] = new[] { "ProfileType", "ProfileName", "Position", "Radius" },
            [typeof(Xbim.Ifc4.ProfileResource.IfcRectangleProfileDef)] = new[] { "ProfileType", "ProfileName", "Position", "XDim", "YDim" },
            [typeof(Xbim.Ifc4.ProfileResource.IfcTrapeziumProfileDef)] = new[] { "ProfileType", "ProfileName", "Position", "BottomXDim", "TopXDim", "YDim", "TopXOffset" },
            [typeof(Xbim.Ifc4.PresentationOrganizationResource.IfcPresentationLayerAssignment)] = new[] { "Name", "Description", "AssignedItems", "Identifier" },
            [typeof(Xbim.Ifc4.PresentationAppearanceResource.IfcStyledItem)] = new[] { "Item", "Styles", "Name" },
            [typeof(Xbim.Ifc4.PresentationAppearanceResource.IfcPresentationStyleAssignment)] = new[] { "Styles" },
            [typeof(Xbim.Ifc4.PresentationAppearanceResource.IfcSurfaceStyle)] = new[] { "Name", "Side", "Styles" },
            [typeof(Xbim.Ifc4.PresentationAppearanceResource.IfcSurfaceStyleShading)] = new[] { "SurfaceColour", "Transparency" },
            [typeof(Xbim.Ifc4.PresentationAppearanceResource.IfcSurfaceStyleRendering)] = new[] { "SurfaceColour", "Transparency", "DiffuseColour", "TransmissionColour", "DiffuseTransmissionColour", "ReflectionColour", "SpecularColour", "SpecularHighlight", "ReflectanceMethod" },
            [typeof(Xbim.Ifc4.PresentationAppearanceResource.IfcColourRgb)] = new[] { "Name", "Red", "Green", "Blue" },
        };
    }
}
