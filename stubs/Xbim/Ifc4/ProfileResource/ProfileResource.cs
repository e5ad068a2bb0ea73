// Stand-in for Xbim, written from the callers: the IFC4 ProfileResource entities, their attributes kept by the model.
using System;
using System.Collections.Generic;
using Xbim.Common;
using Xbim.Ifc4.DateTimeResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.PresentationOrganizationResource;
using Xbim.Ifc4.UtilityResource;

namespace Xbim.Ifc4.ProfileResource
{
    public abstract partial class IfcProfileDef : PersistEntity, IIfcProfileDef
    {
        public IfcProfileTypeEnum ProfileType { get => GetAttr<IfcProfileTypeEnum>(nameof(ProfileType)); set => SetAttr(nameof(ProfileType), value); }
        public IfcLabel? ProfileName { get => GetAttr<IfcLabel?>(nameof(ProfileName)); set => SetAttr(nameof(ProfileName), value); }
    }

    public partial class IfcArbitraryClosedProfileDef : Xbim.Ifc4.ProfileResource.IfcProfileDef, IIfcArbitraryClosedProfileDef
    {
        public IIfcCurve OuterCurve { get => GetAttr<IIfcCurve>(nameof(OuterCurve)); set => SetAttr(nameof(OuterCurve), value); }
    }

    public abstract partial class IfcParameterizedProfileDef : Xbim.Ifc4.ProfileResource.IfcProfileDef, IIfcParameterizedProfileDef
    {
        public IIfcAxis2Placement2D Position { get => GetAttr<IIfcAxis2Placement2D>(nameof(Position)); set => SetAttr(nameof(Position), value); }
    }

    public partial class IfcCircleProfileDef : Xbim.Ifc4.ProfileResource.IfcParameterizedProfileDef, IIfcCircleProfileDef
    {
        public IfcPositiveLengthMeasure Radius { get => GetAttr<IfcPositiveLengthMeasure>(nameof(Radius)); set => SetAttr(nameof(Radius), value); }
    }

    public partial class IfcRectangleProfileDef : Xbim.Ifc4.ProfileResource.IfcParameterizedProfileDef, IIfcRectangleProfileDef
    {
        public IfcPositiveLengthMeasure XDim { get => GetAttr<IfcPositiveLengthMeasure>(nameof(XDim)); set => SetAttr(nameof(XDim), value); }
        public IfcPositiveLengthMeasure YDim { get => GetAttr<IfcPositiveLengthMeasure>(nameof(YDim)); set => SetAttr(nameof(YDim), value); }
    }

    public partial class IfcTrapeziumProfileDef : Xbim.Ifc4.ProfileResource.IfcParameterizedProfileDef, IIfcTrapeziumProfileDef
    {
        public IfcPositiveLengthMeasure BottomXDim { get => GetAttr<IfcPositiveLengthMeasure>(nameof(BottomXDim)); set => SetAttr(nameof(BottomXDim), value); }
        public IfcPositiveLengthMeasure TopXDim { get => GetAttr<IfcPositiveLengthMeasure>(nameof(TopXDim)); set => SetAttr(nameof(TopXDim), value); }
        public IfcPositiveLengthMeasure YDim { get => GetAttr<IfcPositiveLengthMeasure>(nameof(YDim)); set => SetAttr(nameof(YDim), value); }
        public IfcLengthMeasure TopXOffset { get => GetAttr<IfcLengthMeasure>(nameof(TopXOffset)); set => SetAttr(nameof(TopXOffset), value); }
    }
}
