/*
 * Models a linear fire sensor complex, a grouping object on schema and plan that wraps an
 * OpsLinearSensor child and shows the child's data under the complex's own label. Mounting height,
 * fire zone, addresses and the marks are read through GetChild<OpsLinearSensor>, which can be a
 * receiver or a sender. Each falls back to 0 or "X" when there is no such child. Label is the one
 * source of the display name: setting it, directly or through ILabeledObject.Marking, also sets
 * TitleName, which IPortSlave.SlaveName and a receiver child's TitleName and Label read back. The
 * building-info marks are plain stored strings. Removing a member breaks the complex up once one
 * or fewer objects remain.
 */
using System.Text;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Prisarix.OPS.Static;

namespace Prisarix.OPS.Impl.Devices.FireAlarm
{
    [UgoType(50011, Text = ObjectLibOpsLocalizationDictionary.UgoObject_OpsLinearFpsComplex_Title,
        Version = Version,IsVisibleInUgoEditor = false)]
    [MainImplementedInterface(typeof(IOpsLinearFpsComplex), DeviceCreateType.Schema | DeviceCreateType.Plan)]
    public sealed class OpsLinearFpsComplex : AcadComplex, IOpsLinearFpsComplex
    {
        public const int Version = 7;

        private string _label = ObjectLibOpsLocalizationDictionary.OpsLinearFpsComplex_DefLabel.GetLocalizedString();

        [Property(Text = PlatformLocalizationDictionary.AcadObject_DoMarking, Category = PlatformLocalizationDictionary.UgoObject_Category_PacketInfo),
         PropertyOrder(100)]
        [UgoProperty(DefValue = true)]
        public bool IsDoMarking { get; set; } = true;

        /// <summary>
        /// Only the last digit of Stage appears in the tooltip, and only when Stage exceeds 20, so
        /// the default 10 shows no stage.
        /// </summary>
        [UgoProperty]
        public int Stage { get; set; } = 10;

        public OpsLinearFpsComplex(IAcadNet net)
            : base(net)
        {
            NumberInRoomMark = string.Empty;
            NumberInFloorMark = string.Empty;
            NumberInBuildingMark = string.Empty;
            RoomMark = string.Empty;
            // Assigning through Label rather than _label also sets TitleName, and it replaces the
            // field's initial label value.
            Label = ObjectLibOpsLocalizationDictionary.OpsLinearFpsComplex_DefLabelValue.GetLocalizedString();
            IsSlave = true;
        }

        /// <summary>
        /// Returns the sensor child's MountingHeightMm, or 0 when the complex holds no
        /// OpsLinearSensor.
        /// </summary>
        public double MountHeight
        {
            get
            {
                var mainDevice = GetChild<OpsLinearSensor>();

                return mainDevice == null ? 0 : mainDevice.MountingHeightMm;
            }
        }

        [PropertyOrder(99)]
        [UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.AcadObject_Label, Category = PlatformLocalizationDictionary.UgoObject_Category_PacketInfo)]
        public string Label
        {
            get { return _label; }
            set
            {
                // TitleName is kept equal to the label, so the slave name and a receiver child's
                // name follow every label change.
                _label = value;
                TitleName = value;
            }
        }

        string ILabeledObject.Comment { get; set; }

        public override Enum Image
        {
            get
            {
                return OpsImages.OpsImages.Device;
            }
        }

        /// <summary>
        /// Always starts with the label line; the database address, the master line (only when
        /// GetMasterStr is non-empty) and the mounting height follow only when a sensor child
        /// exists.
        /// </summary>
        protected override string GetTooltipString()
        {
            StringBuilder stb = new StringBuilder();
            stb.Append(Label + "\n");

            var mainDevice = GetChild<OpsLinearSensor>();
            if (mainDevice != null)
            {
                stb.AppendFormat(WireCommonLocalizationDictionary.CWireShell_TooltipString_AddressInDb.GetLocalizedString(), mainDevice.Db.DbName);
                stb.AppendLine();

                var masterStr = mainDevice.GetMasterStr();
                if (!string.IsNullOrEmpty(masterStr))
                {
                    stb.AppendFormat(ObjectLibOpsLocalizationDictionary.ReceiverDevice_TooltipString_Master.GetLocalizedString() + "\n", masterStr);
                }

                stb.AppendFormat(ObjectLibOpsLocalizationDictionary.LinearSensorReceiver_TooltipString_MountHeight.GetLocalizedString() + "\n", mainDevice.MountingHeightMm);
            }

            if (Stage > 20)
            {
                // Example: Stage 23 shows 23 % 10 = 3, while Stage 20 or less adds no stage line.
                var stageValue = Stage % 10;
                stb.AppendFormat(WireCommonLocalizationDictionary.OwnStageToolTip.GetLocalizedString(), stageValue);
            }

            return stb.ToString();
        }

        #region IPortSlave

        string IPortSlave.SlaveName => TitleName;

        string IPortSlave.SlaveDbName => string.Empty;

        object IPortSlave.SlaveOwner => this;

        CwColor IPortSlave.TextColor => CwColors.Black;

		#endregion

        #region IRoomSlave implementation

        string IRoomSlave.Category => ObjectLibOpsLocalizationDictionary.OpsLinearFpsComplex_Category.GetLocalizedString();

        /// <summary>
        /// The complex never reports a room index, and any index assigned to it is discarded.
        /// </summary>
        int IRoomSlave.RoomIndex
        {
            get { return -1; }
            set { }
        }

        /// <summary>
        /// Marking is an alias of Label, so writing it also updates TitleName.
        /// </summary>
        string ILabeledObject.Marking
        {
            get { return Label; }
            set { Label = value; }
        }

        #endregion

        /// <summary>
        /// This and the mark properties below each read one value from the sensor child and return
        /// "X" when there is none.
        /// </summary>
        public string FireZoneName
        {
            get
            {
                var linearSensor = GetChild<OpsLinearSensor>();

                return linearSensor == null ? "X" : linearSensor.FireZoneName;
            }
        }

        public string MarkControlDevice
        {
            get
            {
                var linearSensor = GetChild<OpsLinearSensor>();

                return linearSensor == null ? "X" : linearSensor.MarkControlDevice;
            }
        }

        public string MarkControllerDevice
        {
            get
            {
                var linearSensor = GetChild<OpsLinearSensor>();

                return linearSensor == null ? "X" : linearSensor.MarkControllerDevice;
            }
        }

        public string MarkSlaveTrainNumber
        {
            get
            {
                var linearSensor = GetChild<OpsLinearSensor>();

                return linearSensor == null ? "X" : linearSensor.MarkSlaveTrainNumber;
            }
        }

        public string MarkSlaveTrainLabel
        {
            get
            {
                var linearSensor = GetChild<OpsLinearSensor>();

                return linearSensor == null ? "X" : linearSensor.MarkSlaveTrainLabel;
            }
        }

        public string MarkTrainNumber
        {
            get
            {
                var linearSensor = GetChild<OpsLinearSensor>();

                return linearSensor == null ? "X" : linearSensor.MarkTrainNumber;
            }
        }

        public string AddressTrainNumber
        {
            get
            {
                var linearSensor = GetChild<OpsLinearSensor>();

                // The source here is the sensor's DeviceAddressPrp, not one of its mark fields.
                return linearSensor == null ? "X" : linearSensor.DeviceAddressPrp;
            }
        }

        /// <summary>
        /// Specification building is told to include this complex's sub-nodes. A receiver inside
        /// the complex reports SpecCount 0.
        /// </summary>
        bool ISpecRootComlex.IsUseSubNodesInSpec
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The height is truncated to an integer and always signed: 2500.7 gives "+2500", -300
        /// gives "-300", and 0 (also the value when there is no sensor) gives "+0".
        /// </summary>
        public string MountingHeightStr => $"{(int)MountHeight:+#;-#;+0}";

        [PropertyOrder(199)]
        [UgoProperty]
        [Property(Text = ObjectLibOpsLocalizationDictionary.WireCommon_MultiLetterCode, Category = PlatformLocalizationDictionary.UgoObject_Category_PacketInfo)]
        [DynamicPropertyFilter(typeof(Prisarix.ObjectLib.WireCommon._Common.PropertyVisible.IsOwnMultiLetterCode))]
        public string MultiLetterCode { get; set; }

        [PropertyOrder(198)]
        [UgoProperty]
        [Property(Text = ObjectLibOpsLocalizationDictionary.WireCommon_IsOwnMultiLetterCode, Category = PlatformLocalizationDictionary.UgoObject_Category_PacketInfo)]
        public bool IsOwnMultiLetterCode { get; set; }

        /// <summary>
        /// The sensor child is passed straight to the helper, so it receives null when the complex
        /// holds none.
        /// </summary>
        public string MarkControlDeviceMarkControllerDevice => OpsDeviceMethods.MarkControlDeviceMarkControllerDevice(GetChild<OpsLinearSensor>());


        IRoomContour IBuildingInfoMark.RoomObj { get; set; }

        Prisarix.Acad.BuildingModel.IBuildingModelFloorContour IBuildingInfoMark.FloorObj { get; set; }

        public string BuildingMark { get; set; }

        public string FloorMark { get; set; }

        public string RoomMark { get; set; }

        public string NumberInProjectMark { get; set; }

        public string NumberInBuildingMark { get; set; }

        public string NumberInFloorMark { get; set; }

        public string NumberInRoomMark { get; set; }

        /// <summary>
        /// After the base removal, the complex is exploded once one or fewer objects remain. For
        /// example, going from two members to one breaks the group up.
        /// </summary>
        public override void RemoveObjectFromComplex(ObjectId objectId)
        {
            base.RemoveObjectFromComplex(objectId);
            if (GetComplexObjList().Count <= 1)
                ExplodeComplex();
        }
    }
}
