// Stand-in for Xbim, written from the callers: the entity interfaces of the IFC4 ProfileResource that the parts read and set.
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
    public partial interface IIfcProfileDef : IPersistEntity
    {
        IfcProfileTypeEnum ProfileType { get; set; }
        /// <summary>
        /// In Xbim, IIfcProfileDef also has the inverses HasExternalReference and HasProperties,
        /// which are missing here.
        /// </summary>
        IfcLabel? ProfileName { get; set; }
    }

    public partial interface IIfcArbitraryClosedProfileDef : IIfcProfileDef
    {
        IIfcCurve OuterCurve { get; set; }
    }

    public partial interface IIfcParameterizedProfileDef : IIfcProfileDef
    {
        IIfcAxis2Placement2D Position { get; set; }
    }

    public partial interface IIfcCircleProfileDef : IIfcParameterizedProfileDef
    {
        IfcPositiveLengthMeasure Radius { get; set; }
    }

    public partial interface IIfcRectangleProfileDef : IIfcParameterizedProfileDef
    {
        IfcPositiveLengthMeasure XDim { get; set; }
        IfcPositiveLengthMeasure YDim { get; set; }
    }

    public partial interface IIfcTrapeziumProfileDef : IIfcParameterizedProfileDef
    {
        IfcPositiveLengthMeasure BottomXDim { get; set; }
        IfcPositiveLengthMeasure TopXDim { get; set; }
        IfcPositiveLengthMeasure YDim { get; set; }
        IfcLengthMeasure TopXOffset { get; set; }
    }
}
