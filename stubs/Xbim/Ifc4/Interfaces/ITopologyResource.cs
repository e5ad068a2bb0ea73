// Stand-in for Xbim, written from the callers: the entity interfaces of the IFC4 TopologyResource that the parts read and set.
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
    public partial interface IIfcTopologicalRepresentationItem : IIfcRepresentationItem
    {
    }

    public partial interface IIfcFace : IIfcTopologicalRepresentationItem
    {
        IItemSet<IIfcFaceBound> Bounds { get; }
    }

    public partial interface IIfcFaceBound : IIfcTopologicalRepresentationItem
    {
        IIfcLoop Bound { get; set; }
        /// <summary>
        /// This is a plain bool in this stub, where the Xbim interface types it as IfcBoolean.
        /// </summary>
        bool Orientation { get; set; }
    }

    public partial interface IIfcLoop : IIfcTopologicalRepresentationItem
    {
    }

    public partial interface IIfcPolyLoop : IIfcLoop
    {
        IItemSet<IIfcCartesianPoint> Polygon { get; }
    }

    public partial interface IIfcConnectedFaceSet : IIfcTopologicalRepresentationItem
    {
        IItemSet<IIfcFace> CfsFaces { get; }
    }
}
