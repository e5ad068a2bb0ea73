/*
 * Models a control-and-operation device placed on a floor. It maps to a
 * DbOpsControlAndOperationDevice record and exposes that device's numbering, marking,
 * current-consumption and battery properties. Most values are read from the record through Db and
 * fall back to fixed defaults (0, 1, false or true) when there is no record. Values the user
 * edits, such as the device number, slot-socket mask, calculation mode and battery id, are stored
 * on the object and flagged with UgoProperty. It always reports itself as a master device that
 * starts a new train and cannot be replaced.
 */
#region using

using System;
using System.ComponentModel;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Graphic;
using Prisarix.Kit;
using Prisarix.Kit.Editors;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Db;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Impl.Devices.DevicesData;
using static Prisarix.OPS.Impl.PropertyVisible.PropertyVisible;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Utils;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Db;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model;
using Prisarix.Electrica;

#endregion

namespace Prisarix.OPS.Impl.Devices
{
    /// <summary>
    /// Registers the class as the main IOpsControlAndOperationDevice implementation created on
    /// floor objects, maps it to its database record type and gives its UgoType number and version.
    /// </summary>
    [MainImplementedInterface(typeof(IOpsControlAndOperationDevice), DeviceCreateType.OnFloorObjectDevice)]
    [DbMapType(typeof(DbOpsControlAndOperationDevice))]
    [UgoType(5033,
        Text = ObjectLibOpsLocalizationDictionary.ControlAndOperationDevice,
        Version = 23)]
    public sealed class OpsControlAndOperationDevice : OpsDevice, IOpsControlAndOperationDevice, IOpsSlotSocketMarkableDevice
    {
        /// <summary>
        /// Backing value for SlotSocketsMask; null or empty means the getter returns the localized
        /// default pattern instead.
        /// </summary>
        private string _slotSocketsMask;

        /// <summary>
        /// Hides the base constant and holds the same value as the Version given in the UgoType
        /// attribute.
        /// </summary>
        public new const int Version = 23;

        public OpsControlAndOperationDevice(IAcadNet net) : base(net)
        {
        }

        /// <summary>
        /// Typed view of DbRef; it is null when DbRef is not a DbOpsControlAndOperationDevice,
        /// which is why most members below guard with ?. or a null check.
        /// </summary>
        public DbOpsControlAndOperationDevice Db => DbRef as DbOpsControlAndOperationDevice;

        #region overrides

        /// <summary>
        /// Placeholder record used when the device has no real database entry.
        /// </summary>
        protected override IDbObject EmptyDbRef() => DbOpsControlAndOperationDevice.EmptyObjRef;

        public string DbDeviceName => Db.DbName;

        #endregion

        #region Implementation of IOpsControlAndOperationDevice

        [UgoProperty, Property(Text = ObjectLibOpsLocalizationDictionary.NumberControlAndOperationDevice, Category = PlatformLocalizationDictionary.MainCategory)]
        public string ControlDeviceNumber { get; set; }

        /// <summary>
        /// Each such device begins its own train instead of continuing an existing one.
        /// </summary>
        public bool IsStartNewTrain => true;

        public override bool IsDictate => true;

        public override bool IsMasterDevice => true;
        public override Enum Image => OpsImages.OpsImages.DeviceControlAndOperateBlueSmall;

        public override bool IsCanReplaceObj => false;

        [UgoProperty(DefValue = OpsNotifierSystemTypeEnum.FireSecurity), PropertyOrder(220)]
        [Property(Text = ObjectLibOpsLocalizationDictionary.FireSecuritySystemType,
            Category = PlatformLocalizationDictionary.AdditionallyCategory)]
        public OpsNotifierSystemTypeEnum FireSecuritySystemType { get; set; }

        [PropertyOrder(221)]
        [Property(Text = ObjectLibOpsLocalizationDictionary.FireProtectSystem,
            Category = PlatformLocalizationDictionary.AdditionallyCategory,
            ReadOnly = true)]
        public bool IsFireProtectSystem
        {
            // Derived only from FireSecuritySystemType: FireSecurity gives true, and any other
            // system type gives false.
            get => FireSecuritySystemType == OpsNotifierSystemTypeEnum.FireSecurity;
            // Assignments are ignored, so the read-only grid value can never diverge from
            // FireSecuritySystemType.
            set { }
        }

        /// <summary>
        /// False when there is no record.
        /// </summary>
        public bool HasKzDevice => Db?.HasKzIsolationDevice ?? false;

        /// <summary>
        /// Allowed only when the record type is ControllerD or PoeSwitch; a missing record or any
        /// other type gives false.
        /// </summary>
        public bool KzChainAllowed => Db is DbOpsControlAndOperationDevice device &&
                                      device.DbControlAndOperationDeviceType is OpsControlAndOperationDeviceTypeEnum.ControllerD
                                          or OpsControlAndOperationDeviceTypeEnum.PoeSwitch;

        /// <summary>
        /// The grid edits the mask through the slot-socket selector typed for this class.
        /// </summary>
        [UgoProperty(DefValue = "<Номер устройства>.<Номер шлейфа>")]
        [Property(
            Text = CaeProjectLocalizationDictionary.SlotSocketsMaskPropertyName
            , Category = PlatformLocalizationDictionary.MainCategory
            , EditorType = typeof(SelectObjectEditor<SlotScocketControllerMaskSelector<OpsControlAndOperationDevice>>)
        )]
        public string SlotSocketsMask
        {
            get
            {
                // An unset mask yields a localized pattern of slot name then device number, each
                // in angle brackets, so the getter never returns null or empty.
                if (string.IsNullOrEmpty(_slotSocketsMask)) return $"<{ObjectLibOpsLocalizationDictionary.SlotPropertyName.GetLocalizedString()}>.<{ObjectLibOpsLocalizationDictionary.NumberControlAndOperationDevice.GetLocalizedString()}>";
                return _slotSocketsMask;
            }
            set => _slotSocketsMask = value;
        }

        #endregion

        #region Implementation of IOpsControlDeviceShell

        public string ControlDevice
        {
            get
            {
                // Looks up the node on this device's master slot; a number is returned only when
                // that node is a control device.
                if (GetNodeOfMasterSlot(this) is IOpsControlDevice device)
                {
                    return device.ControlDeviceNumber;
                }
                // Fallback mark used when the master slot holds no control device.
                return "X";
            }
        }

        public string MarkControllerDevice => GetMarkOfControlDevice();
        public string MarkTrainNumber => TrainNumberForMarkingStr;
        public string MarkSlaveTrainNumber => GetSlaveTrainNumber();
        public string MarkSlaveTrainLabel => GetSlaveTrainLabel();
        public string AddressTrainNumber => DeviceAddressPrp;

        public override string Category => ObjectLibOpsLocalizationDictionary.ControlAndOperationDevice.GetLocalizedString();

        /// <summary>
        /// Same value as MarkControllerDevice, exposed under the shell interface's name.
        /// </summary>
        public string MasterDeviceNumber => MarkControllerDevice;

        #endregion

        #region Implement of IOpsCurrentControlDeviceShell

        [PropertyOrder(299)]
        [UgoProperty]
        [Property(Text = ObjectLibOpsLocalizationDictionary.CalcMode, Category = ObjectLibOpsLocalizationDictionary.Current)]
        public CurrentCalcMode CurrentCalcMode { get; set; }

        [PropertyOrder(300)]
        [UgoProperty]
        [Property(Text = ObjectLibOpsLocalizationDictionary.IStandBy, Category = ObjectLibOpsLocalizationDictionary.Current, ReadOnly = true)]
        public double IstandBy { get; set; }

        [PropertyOrder(301)]
        [UgoProperty]
        [Property(Text = ObjectLibOpsLocalizationDictionary.IAlarm, Category = ObjectLibOpsLocalizationDictionary.Current, ReadOnly = true)]
        public double Ialarm { get; set; }

        /// <summary>
        /// With no record the factor is 1; otherwise it comes from the record.
        /// </summary>
        double IConsumerControlDevice.K12 => Db == null ? 1 : Db.K12;

        double IConsumerControlDevice.K24 => Db == null ? 1 : Db.K24;

        public double MaxDutyCurrentOfAnnunciator => Db?.MaxDutyCurrentOfAnnunciator ?? 0;
        public double MaxFireCurrentOfAnnunciator => Db?.MaxFireCurrentOfAnnunciator ?? 0;
        /// <summary>
        /// True when there is no record; otherwise the record's TrainSupply flag decides.
        /// </summary>
        public bool IsTrainSupply => Db?.TrainSupply == null || Db.TrainSupply;
        /// <summary>
        /// A missing record counts as no battery supply.
        /// </summary>
        public bool IsBatterySupply => Db != null && Db.IsBatterySupply;

        public double Idevice => Db?.SupplyDutyCurrentOfAnnunciator ?? 0;

        /// <summary>
        /// Mirrors IsBatterySupply, so batteries are reported only when the record says the device
        /// is battery-supplied.
        /// </summary>
        public bool HasBatteries => IsBatterySupply;


        [UgoProperty]
        [PropertyOrder(105)]
        [TypeConverter(typeof(DbIdConverter<DbOpsStorageBattery>))]
        [Property(Text = ObjectLibOpsLocalizationDictionary.NameBatterers,
            Category = ObjectLibOpsLocalizationDictionary.FeedingDevice,
            EditorType = typeof(DbIdEditorT<DbOpsStorageBattery>),
            HasResetMenuItem = true
        )]
        public int BatteryDbId { get; set; }

        /// <summary>
        /// Resolves BatteryDbId among the net's database objects; null when nothing is found or the
        /// object is not a storage battery.
        /// </summary>
        public DbOpsStorageBattery Battery => (Net.DatabaseObjects.GetDataObject(typeof(DbOpsStorageBattery), BatteryDbId))?.Object as DbOpsStorageBattery;

        /// <summary>
        /// Computed from the record with no setter, so the count changes only through the record.
        /// </summary>
        [PropertyOrder(106)]
        [Property(Text = ObjectLibOpsLocalizationDictionary.LabelCompleteBattery,
            Category = ObjectLibOpsLocalizationDictionary.FeedingDevice,
            EditorType = typeof(DbIdEditorT<DbOpsStorageBattery>),
            HasResetMenuItem = true
        )]
        public int BatteryCount => Db.BatteryCount;

        #endregion

        public bool IsPoE => Db.IsPoE;

        public double PoePower => Db.PoePower;

        /// <summary>
        /// Explicit implementation forwards the interface label to the inherited ObjectLabel, so
        /// both names read and write the same value.
        /// </summary>
        string IOpsDevice.ObjectLabel
        {
            get => ObjectLabel;
            set => ObjectLabel = value;
        }

        /// <summary>
        /// Gives IBusDevice the base class's untyped record rather than the typed Db property
        /// declared here.
        /// </summary>
        IDbObject IBusDevice.Db => base.Db;
    }
}
