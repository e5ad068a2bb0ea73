// Stand-in for Xbim, written from the callers: the IFC4 PresentationOrganizationResource entities, their attributes kept by the model.
using System;
using System.Collections.Generic;
using Xbim.Common;
using Xbim.Ifc4.DateTimeResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.PresentationOrganizationResource;
using Xbim.Ifc4.UtilityResource;

namespace Xbim.Ifc4.PresentationOrganizationResource
{
    public partial class IfcPresentationLayerAssignment : PersistEntity, IIfcPresentationLayerAssignment
    {
        public IfcLabel Name { get => GetAttr<IfcLabel>(nameof(Name)); set => SetAttr(nameof(Name), value); }
        public IfcText? Description { get => GetAttr<IfcText?>(nameof(Description)); set => SetAttr(nameof(Description), value); }
        public IItemSet<IfcLayeredItem> AssignedItems => GetList<IfcLayeredItem>(nameof(AssignedItems));
        public IfcIdentifier? Identifier { get => GetAttr<IfcIdentifier?>(nameof(Identifier)); set => SetAttr(nameof(Identifier), value); }
    }
}
