// Stand-in for Xbim, written from the callers: the entity interfaces of the IFC4 SharedBldgServiceElements that the parts read and set.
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
    public partial interface IIfcDistributionElement : IIfcElement
    {
    }

    public partial interface IIfcDistributionFlowElement : IIfcDistributionElement
    {
    }

    public partial interface IIfcFlowSegment : IIfcDistributionFlowElement
    {
    }
}
