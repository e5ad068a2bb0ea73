// Stand-in for Xbim, written from the callers: the IFC4 TopologyResource entities, their attributes kept by the model.
using System;
using System.Collections.Generic;
using Xbim.Common;
using Xbim.Ifc4.DateTimeResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.PresentationOrganizationResource;
using Xbim.Ifc4.UtilityResource;

namespace Xbim.Ifc4.TopologyResource
{
    public abstract partial class IfcTopologicalRepresentationItem : Xbim.Ifc4.GeometryResource.IfcRepresentationItem, IIfcTopologicalRepresentationItem
    {
    }

    public partial class IfcFace : Xbim.Ifc4.TopologyResource.IfcTopologicalRepresentationItem, IIfcFace
    {
        public IItemSet<IIfcFaceBound> Bounds => GetList<IIfcFaceBound>(nameof(Bounds));
    }

    public partial class IfcFaceBound : Xbim.Ifc4.TopologyResource.IfcTopologicalRepresentationItem, IIfcFaceBound
    {
        public IIfcLoop Bound { get => GetAttr<IIfcLoop>(nameof(Bound)); set => SetAttr(nameof(Bound), value); }
        public bool Orientation { get => GetAttr<bool>(nameof(Orientation)); set => SetAttr(nameof(Orientation), value); }
    }

    public abstract partial class IfcLoop : Xbim.Ifc4.TopologyResource.IfcTopologicalRepresentationItem, IIfcLoop
    {
    }

    public partial class IfcPolyLoop : Xbim.Ifc4.TopologyResource.IfcLoop, IIfcPolyLoop
    {
        public IItemSet<IIfcCartesianPoint> Polygon => GetList<IIfcCartesianPoint>(nameof(Polygon));
    }

    public partial class IfcConnectedFaceSet : Xbim.Ifc4.TopologyResource.IfcTopologicalRepresentationItem, IIfcConnectedFaceSet
    {
        public IItemSet<IIfcFace> CfsFaces => GetList<IIfcFace>(nameof(CfsFaces));
    }
}
