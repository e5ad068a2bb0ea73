// Stand-in for Xbim, written from the callers: the IFC4 GeometricModelResource entities, their attributes kept by the model.
using System;
using System.Collections.Generic;
using Xbim.Common;
using Xbim.Ifc4.DateTimeResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.PresentationOrganizationResource;
using Xbim.Ifc4.UtilityResource;

namespace Xbim.Ifc4.GeometricModelResource
{
    public partial class IfcGeometricSet : Xbim.Ifc4.GeometryResource.IfcGeometricRepresentationItem, IIfcGeometricSet
    {
        public IItemSet<IIfcGeometricSetSelect> Elements => GetList<IIfcGeometricSetSelect>(nameof(Elements));
    }

    public partial class IfcGeometricCurveSet : Xbim.Ifc4.GeometricModelResource.IfcGeometricSet, IIfcGeometricCurveSet
    {
    }

    public abstract partial class IfcSolidModel : Xbim.Ifc4.GeometryResource.IfcGeometricRepresentationItem, IIfcSolidModel
    {
    }

    public abstract partial class IfcSweptAreaSolid : Xbim.Ifc4.GeometricModelResource.IfcSolidModel, IIfcSweptAreaSolid
    {
        public IIfcProfileDef SweptArea { get => GetAttr<IIfcProfileDef>(nameof(SweptArea)); set => SetAttr(nameof(SweptArea), value); }
        public IIfcAxis2Placement3D Position { get => GetAttr<IIfcAxis2Placement3D>(nameof(Position)); set => SetAttr(nameof(Position), value); }
    }

    public partial class IfcExtrudedAreaSolid : Xbim.Ifc4.GeometricModelResource.IfcSweptAreaSolid, IIfcExtrudedAreaSolid
    {
        public IIfcDirection ExtrudedDirection { get => GetAttr<IIfcDirection>(nameof(ExtrudedDirection)); set => SetAttr(nameof(ExtrudedDirection), value); }
        public IfcPositiveLengthMeasure Depth { get => GetAttr<IfcPositiveLengthMeasure>(nameof(Depth)); set => SetAttr(nameof(Depth), value); }
    }

    public partial class IfcRevolvedAreaSolid : Xbim.Ifc4.GeometricModelResource.IfcSweptAreaSolid, IIfcRevolvedAreaSolid
    {
        public IIfcAxis1Placement Axis { get => GetAttr<IIfcAxis1Placement>(nameof(Axis)); set => SetAttr(nameof(Axis), value); }
        public IfcPlaneAngleMeasure Angle { get => GetAttr<IfcPlaneAngleMeasure>(nameof(Angle)); set => SetAttr(nameof(Angle), value); }
    }

    public partial class IfcFaceBasedSurfaceModel : Xbim.Ifc4.GeometryResource.IfcGeometricRepresentationItem, IIfcFaceBasedSurfaceModel
    {
        public IItemSet<IIfcConnectedFaceSet> FbsmFaces => GetList<IIfcConnectedFaceSet>(nameof(FbsmFaces));
    }
}
