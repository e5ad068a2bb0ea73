// Stand-in for Xbim, written from the callers: the IFC4 GeometryResource entities, their attributes kept by the model.
using System;
using System.Collections.Generic;
using Xbim.Common;
using Xbim.Ifc4.DateTimeResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.PresentationOrganizationResource;
using Xbim.Ifc4.UtilityResource;

namespace Xbim.Ifc4.GeometryResource
{
    public abstract partial class IfcRepresentationItem : PersistEntity, IIfcRepresentationItem
    {
    }

    public abstract partial class IfcGeometricRepresentationItem : Xbim.Ifc4.GeometryResource.IfcRepresentationItem, IIfcGeometricRepresentationItem
    {
    }

    public abstract partial class IfcPoint : Xbim.Ifc4.GeometryResource.IfcGeometricRepresentationItem, IIfcPoint
    {
    }

    public partial class IfcCartesianPoint : Xbim.Ifc4.GeometryResource.IfcPoint, IIfcCartesianPoint
    {
        public IItemSet<IfcLengthMeasure> Coordinates => GetList<IfcLengthMeasure>(nameof(Coordinates));
    }

    public partial class IfcDirection : Xbim.Ifc4.GeometryResource.IfcGeometricRepresentationItem, IIfcDirection
    {
        public IItemSet<IfcReal> DirectionRatios => GetList<IfcReal>(nameof(DirectionRatios));
    }

    public abstract partial class IfcPlacement : Xbim.Ifc4.GeometryResource.IfcGeometricRepresentationItem, IIfcPlacement
    {
        public IIfcCartesianPoint Location { get => GetAttr<IIfcCartesianPoint>(nameof(Location)); set => SetAttr(nameof(Location), value); }
    }

    public partial class IfcAxis1Placement : Xbim.Ifc4.GeometryResource.IfcPlacement, IIfcAxis1Placement
    {
        public IIfcDirection Axis { get => GetAttr<IIfcDirection>(nameof(Axis)); set => SetAttr(nameof(Axis), value); }
    }

    public partial class IfcAxis2Placement2D : Xbim.Ifc4.GeometryResource.IfcPlacement, IIfcAxis2Placement2D
    {
        public IIfcDirection RefDirection { get => GetAttr<IIfcDirection>(nameof(RefDirection)); set => SetAttr(nameof(RefDirection), value); }
    }

    public partial class IfcAxis2Placement3D : Xbim.Ifc4.GeometryResource.IfcPlacement, IIfcAxis2Placement3D
    {
        public IIfcDirection Axis { get => GetAttr<IIfcDirection>(nameof(Axis)); set => SetAttr(nameof(Axis), value); }
        public IIfcDirection RefDirection { get => GetAttr<IIfcDirection>(nameof(RefDirection)); set => SetAttr(nameof(RefDirection), value); }
    }

    public abstract partial class IfcCurve : Xbim.Ifc4.GeometryResource.IfcGeometricRepresentationItem, IIfcCurve
    {
    }

    public abstract partial class IfcBoundedCurve : Xbim.Ifc4.GeometryResource.IfcCurve, IIfcBoundedCurve
    {
    }

    public partial class IfcPolyline : Xbim.Ifc4.GeometryResource.IfcBoundedCurve, IIfcPolyline
    {
        public IItemSet<IIfcCartesianPoint> Points => GetList<IIfcCartesianPoint>(nameof(Points));
    }

    public partial class IfcCompositeCurve : Xbim.Ifc4.GeometryResource.IfcBoundedCurve, IIfcCompositeCurve
    {
    }
}
