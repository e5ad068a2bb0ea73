// Stand-in for Xbim, written from the callers: the IFC4 SharedBldgServiceElements entities, their attributes kept by the model.
using System;
using System.Collections.Generic;
using Xbim.Common;
using Xbim.Ifc4.DateTimeResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.PresentationOrganizationResource;
using Xbim.Ifc4.UtilityResource;

namespace Xbim.Ifc4.SharedBldgServiceElements
{
    public partial class IfcDistributionElement : Xbim.Ifc4.ProductExtension.IfcElement, IIfcDistributionElement
    {
    }

    public partial class IfcDistributionFlowElement : Xbim.Ifc4.SharedBldgServiceElements.IfcDistributionElement, IIfcDistributionFlowElement
    {
    }

    public partial class IfcFlowSegment : Xbim.Ifc4.SharedBldgServiceElements.IfcDistributionFlowElement, IIfcFlowSegment
    {
    }
}
