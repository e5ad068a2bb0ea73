// Stand-in for Xbim, written from the callers: the IFC4 GeometricConstraintResource entities, their attributes kept by the model.
using System;
using System.Collections.Generic;
using Xbim.Common;
using Xbim.Ifc4.DateTimeResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.PresentationOrganizationResource;
using Xbim.Ifc4.UtilityResource;

namespace Xbim.Ifc4.GeometricConstraintResource
{
    public abstract partial class IfcObjectPlacement : PersistEntity, IIfcObjectPlacement
    {
    }

    public partial class IfcLocalPlacement : Xbim.Ifc4.GeometricConstraintResource.IfcObjectPlacement, IIfcLocalPlacement
    {
        public IIfcObjectPlacement PlacementRelTo { get => GetAttr<IIfcObjectPlacement>(nameof(PlacementRelTo)); set => SetAttr(nameof(PlacementRelTo), value); }
        public IIfcAxis2Placement RelativePlacement { get => GetAttr<IIfcAxis2Placement>(nameof(RelativePlacement)); set => SetAttr(nameof(RelativePlacement), value); }
    }
}
