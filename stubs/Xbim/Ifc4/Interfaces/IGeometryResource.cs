// Stand-in for Xbim, written from the callers: the entity interfaces of the IFC4 GeometryResource that the parts read and set.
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
    public partial interface IIfcRepresentationItem : IPersistEntity, IfcLayeredItem
    {
    }

    public partial interface IIfcGeometricRepresentationItem : IIfcRepresentationItem
    {
    }

    public partial interface IIfcPoint : IIfcGeometricRepresentationItem, IIfcGeometricSetSelect
    {
    }

    public partial interface IIfcCartesianPoint : IIfcPoint
    {
        IItemSet<IfcLengthMeasure> Coordinates { get; }
    }

    public partial interface IIfcDirection : IIfcGeometricRepresentationItem
    {
        IItemSet<IfcReal> DirectionRatios { get; }
    }

    public partial interface IIfcPlacement : IIfcGeometricRepresentationItem
    {
        IIfcCartesianPoint Location { get; set; }
    }

    public partial interface IIfcAxis1Placement : IIfcPlacement
    {
        IIfcDirection Axis { get; set; }
    }

    public partial interface IIfcAxis2Placement2D : IIfcPlacement, IIfcAxis2Placement
    {
        IIfcDirection RefDirection { get; set; }
    }

    public partial interface IIfcAxis2Placement3D : IIfcPlacement, IIfcAxis2Placement
    {
        IIfcDirection Axis { get; set; }
        IIfcDirection RefDirection { get; set; }
    }

    public partial interface IIfcCurve : IIfcGeometricRepresentationItem, IIfcGeometricSetSelect
    {
    }

    public partial interface IIfcBoundedCurve : IIfcCurve
    {
    }

    public partial interface IIfcPolyline : IIfcBoundedCurve
    {
        IItemSet<IIfcCartesianPoint> Points { get; }
    }

    public partial interface IIfcCompositeCurve : IIfcBoundedCurve
    {
    }
}
