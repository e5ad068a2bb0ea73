// Stand-in for Xbim, written from the callers: the entity interfaces of the IFC4 GeometricModelResource that the parts read and set.
using System;
using System.Collections.Generic;
using Xbim.Common;
using Xbim.Ifc4.DateTimeResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.PresentationOrganizationResource;
using Xbim.Ifc4.UtilityResource;

namespace Xbim.Ifc4.Interfaces
{
    public partial interface IIfcGeometricSet : IIfcGeometricRepresentationItem
    {
        IItemSet<IIfcGeometricSetSelect> Elements { get; }
    }

    public partial interface IIfcGeometricCurveSet : IIfcGeometricSet
    {
    }

    public partial interface IIfcSolidModel : IIfcGeometricRepresentationItem
    {
    }

    public partial interface IIfcSweptAreaSolid : IIfcSolidModel
    {
        IIfcProfileDef SweptArea { get; set; }
        IIfcAxis2Placement3D Position { get; set; }
    }

    public partial interface IIfcExtrudedAreaSolid : IIfcSweptAreaSolid
    {
        IIfcDirection ExtrudedDirection { get; set; }
        IfcPositiveLengthMeasure Depth { get; set; }
    }

    public partial interface IIfcRevolvedAreaSolid : IIfcSweptAreaSolid
    {
        IIfcAxis1Placement Axis { get; set; }
        IfcPlaneAngleMeasure Angle { get; set; }
    }

    public partial interface IIfcFaceBasedSurfaceModel : IIfcGeometricRepresentationItem
    {
        IItemSet<IIfcConnectedFaceSet> FbsmFaces { get; }
    }
}
