/*
 * Filters that decide whether a property is shown. Each nested class wraps one model object and
 * rejects a null one through Guard at construction. Visible is recomputed from that object on
 * every read, so the answer follows later changes to it. The rules test a device group item's
 * database type, the application type, a joint's join method or whether its database record is
 * set, the automatic heat-loss flag, a vertical pipe linkup's orientation mode and its fitting
 * type.
 */
namespace Prisarix.Piping.Common.Base.PropertyVisible;

using Prisarix.Kit.Reflection;
using Prisarix.Piping.Common.JointTools.ConfigModel;
using Prisarix.Piping.Common.SelectEquipment;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Pipes;
using Prisarix.PipingDB.Fittings.Joints;
using Prisarix.PipingDB.Environment;
using Prisarix.Studio;
using Prisarix.Studio.Utils;
using TbFittingType = Prisarix.Piping.Common.Fitting.TbFittingType;

public class PropertyVisible
{
    /// <summary>
    /// Проверяет какого типа есть выбранный прибор
    /// </summary>
    public sealed class HideTbCalcDeviceGroupItemAutoSelect : IFilterPropertyProvider
    {
        private readonly TbCalcDeviceGroupItem _deviceGroupItem;
        public HideTbCalcDeviceGroupItemAutoSelect(TbCalcDeviceGroupItem deviceGroupItem)
        {
            Guard.ThrowIf.Argument.IsNull(deviceGroupItem);
            _deviceGroupItem = deviceGroupItem;
        }

        /// <summary>
        /// Compares the exact type: DbSpecialEquipement hides the property, and any other type
        /// shows it, even one derived from it.
        /// </summary>
        public bool Visible => _deviceGroupItem.DbIdType != typeof(DbSpecialEquipement);
    }

    /// <summary>
    /// Проверяет если тип веи проекта=веб сервис
    /// </summary>
    public sealed class IsProductTypeWs : IFilterPropertyProvider
    {
        private readonly IApplicationInformation _appInfo;
        public IsProductTypeWs(IApplicationInformation appInfo)
        {
            Guard.ThrowIf.Argument.IsNull(appInfo);
            _appInfo = appInfo;
        }
        /// <summary>
        /// Only the WebServiceClient application type shows the property; every other type hides
        /// it.
        /// </summary>
        public bool Visible => _appInfo.ApplicationType == ApplicationTypeEnum.WebServiceClient;
    }

    public sealed class IsJointAngleType : IFilterPropertyProvider
    {
        private readonly PipeJointAngleItem _joint;

        public IsJointAngleType(PipeJointAngleItem joint)
        {
            Guard.ThrowIf.Argument.IsNull(joint);
            _joint = joint;
        }
        /// <summary>
        /// A joint with no database record yields null, which never equals InsertJoin, so the
        /// property hides instead of throwing. The cross, tee and biplanar cross filters below
        /// apply this same rule to their own joint item types.
        /// </summary>
        public bool Visible => _joint.DbJoint?.JoinMethod == JoinMethodType.InsertJoin;
    }

    public sealed class IsJointCrossType : IFilterPropertyProvider
    {
        private readonly PipeJointCrossItem _joint;

        public IsJointCrossType(PipeJointCrossItem joint)
        {
            Guard.ThrowIf.Argument.IsNull(joint);
            _joint = joint;
        }
        public bool Visible => _joint.DbJoint?.JoinMethod == JoinMethodType.InsertJoin;
    }

    public sealed class IsJointTeeType : IFilterPropertyProvider
    {
        private readonly PipeJointTeeItem _joint;

        public IsJointTeeType(PipeJointTeeItem joint)
        {
            Guard.ThrowIf.Argument.IsNull(joint);
            _joint = joint;
        }
        public bool Visible => _joint.DbJoint?.JoinMethod == JoinMethodType.InsertJoin;
    }

    public sealed class IsJointBiplanarCrossType : IFilterPropertyProvider
    {
        private readonly PipeJointBiplanarCrossItem _joint;

        public IsJointBiplanarCrossType(PipeJointBiplanarCrossItem joint)
        {
            Guard.ThrowIf.Argument.IsNull(joint);
            _joint = joint;
        }
        public bool Visible => _joint.DbJoint?.JoinMethod == JoinMethodType.InsertJoin;
    }

    public sealed class IsDbFixtureOfGroupTypeNotNull : IFilterPropertyProvider
    {
        private readonly PipeJointFixtureItem _joint;

        public IsDbFixtureOfGroupTypeNotNull(PipeJointFixtureItem joint)
        {
            Guard.ThrowIf.Argument.IsNull(joint);
            _joint = joint;
        }

        /// <summary>
        /// Shown once the fixture item has a group fixture record; IsPipeJointFixtureItemType below
        /// applies exactly the same test.
        /// </summary>
        public bool Visible => _joint.DbFixtureOfGroup != null;
    }

    public sealed class IsPipeJointFixtureItemType : IFilterPropertyProvider
    {
        private readonly PipeJointFixtureItem _joint;

        public IsPipeJointFixtureItemType(PipeJointFixtureItem joint)
        {
            Guard.ThrowIf.Argument.IsNull(joint);
            _joint = joint;
        }

        public bool Visible => _joint.DbFixtureOfGroup != null;
    }

    public sealed class IsGagDbJointNotNull : IFilterPropertyProvider
    {
        private readonly PipeJointGagItem _joint;

        public IsGagDbJointNotNull(PipeJointGagItem joint)
        {
            Guard.ThrowIf.Argument.IsNull(joint);
            _joint = joint;
        }

        /// <summary>
        /// Shown only once the gag joint has a database record; the reducer and branch pipe filters
        /// repeat this null test for their own joint types.
        /// </summary>
        public bool Visible => _joint.DbJoint != null;
    }

    public sealed class IsReducerDbJointNotNull : IFilterPropertyProvider
    {
        private readonly PipeJointReducerItem _joint;

        public IsReducerDbJointNotNull(PipeJointReducerItem joint)
        {
            Guard.ThrowIf.Argument.IsNull(joint);
            _joint = joint;
        }

        public bool Visible => _joint.DbJoint != null;
    }

    public sealed class IsBranchPipeDbJointNotNull : IFilterPropertyProvider
    {
        private readonly PipeJointBranchPipeItem _joint;

        public IsBranchPipeDbJointNotNull(PipeJointBranchPipeItem joint)
        {
            Guard.ThrowIf.Argument.IsNull(joint); 
            _joint = joint;
        }
        public bool Visible => _joint.DbJoint != null;
    }

    public sealed class TbIsAutoCalcHeatLoss : IFilterPropertyProvider
    {
        private readonly IAutoCalcHeatLossProvider _autoCalcHeatLoss;

        public TbIsAutoCalcHeatLoss(IAutoCalcHeatLossProvider autoCalcHeatLoss)
        {
            Guard.ThrowIf.Argument.IsNull(autoCalcHeatLoss);
            _autoCalcHeatLoss = autoCalcHeatLoss;
        }

        /// <summary>
        /// Reads the provider's flag live on every call. TbIsNotAutoCalcHeatLoss below returns its
        /// negation, so the two filters can show complementary properties for the same object.
        /// </summary>
        public bool Visible => _autoCalcHeatLoss.AutoCalcHeatLoss;
    }

    public sealed class TbIsNotAutoCalcHeatLoss : IFilterPropertyProvider
    {
        private readonly IAutoCalcHeatLossProvider _autoCalcHeatLoss;

        public TbIsNotAutoCalcHeatLoss(IAutoCalcHeatLossProvider autoCalcHeatLoss)
        {
            Guard.ThrowIf.Argument.IsNull(autoCalcHeatLoss);
            _autoCalcHeatLoss = autoCalcHeatLoss;
        }

        /// <summary>
        /// True exactly when AutoCalcHeatLoss is false.
        /// </summary>
        public bool Visible => !_autoCalcHeatLoss.AutoCalcHeatLoss;
    }

    public sealed class IsNotAutoOrientedVerticalPipeLinkup : IFilterPropertyProvider
    {
        private readonly TbVerticalPipeLinkup _verticalPipeLinkup;

        public IsNotAutoOrientedVerticalPipeLinkup(TbVerticalPipeLinkup verticalPipeLinkup)
        {
            Guard.ThrowIf.Argument.IsNull(verticalPipeLinkup);
            _verticalPipeLinkup = verticalPipeLinkup;
        }

        /// <summary>
        /// Shown only while IsAutoOriented is false, and hidden as soon as the linkup orients
        /// itself.
        /// </summary>
        public bool Visible => !_verticalPipeLinkup.IsAutoOriented;
    }

    /// <summary>
    /// TbFittingType не равно None
    /// </summary>
    public sealed class TbFittingTypeIsNotNone : IFilterPropertyProvider
    {
        private readonly ITbVerticalPipeLinkup _pipeLinkup;

        public TbFittingTypeIsNotNone(ITbVerticalPipeLinkup pipeLinkup)
        {
            Guard.ThrowIf.Argument.IsNull(pipeLinkup);

            _pipeLinkup = pipeLinkup;
        }

        /// <summary>
        /// TbFittingType is the Piping.Common.Fitting type chosen by the alias in the usings; every
        /// value other than None shows the property.
        /// </summary>
        public bool Visible => _pipeLinkup.FittingType != TbFittingType.None;
    }
}
