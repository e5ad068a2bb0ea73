// Stand-in for Xbim, written from the callers: the IFC4 SharedBldgElements entities, their attributes kept by the model.
using System;
using System.Collections.Generic;
using Xbim.Common;
using Xbim.Ifc4.DateTimeResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.PresentationOrganizationResource;
using Xbim.Ifc4.UtilityResource;

namespace Xbim.Ifc4.SharedBldgElements
{
    public partial class IfcBuildingElementProxy : Xbim.Ifc4.ProductExtension.IfcBuildingElement, IIfcBuildingElementProxy
    {
        public IfcBuildingElementProxyTypeEnum? PredefinedType { get => GetAttr<IfcBuildingElementProxyTypeEnum?>(nameof(PredefinedType)); set => SetAttr(nameof(PredefinedType), value); }
    }
}
