/*
 * Models a control device placed on a floor and maps it to a DbOpsControlDevice record. It
 * provides numbering, slot-socket marking, a tooltip, current consumption and battery data. Values
 * backed by the record go through Db and fall back to 0, 1 or false when the record is missing.
 * User-set values such as the device number, mask, calculation mode, currents and battery id live
 * on the object. It is a master device that starts a new train and can replace another object but
 * cannot be added to one.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Db;
using Prisarix.CAE.Localization;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Kit;
using Prisarix.Kit.Editors;
using Prisarix.Kit.Reflection;
using Prisarix.Graphic;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Db;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Impl.Devices.DevicesData;
using static Prisarix.OPS.Impl.PropertyVisible.PropertyVisible;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Static;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Platform;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Utils;
using Prisarix.OPS.Interfaces;
using Prisarix.CAE.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Electrica;
using Prisarix.Common.Extensions;
using Prisarix.OPS.Impl.PropertyVisible;
using IContainer = Prisarix.Platform.Platform.IContainer;

namespace Prisarix.OPS.Impl.Devices
{
    /// <summary>
    /// Registers the class as the main IOpsControlDevice implementation created on floor objects,
    /// maps it to its record type and gives its UgoType number and version.
    /// </summary>
    [MainImplementedInterface(typeof(IOpsControlDevice), DeviceCreateType.OnFloorObjectDevice)]
    [DbMapType(typeof(DbOpsControlDevice))]
    [UgoType(5007,
        Text = ObjectLibOpsLocalizationDictionary.ControlDevice,
        Version = 26)]
    public sealed class OpsControlDevice : OpsSynchronizedDevice, IOpsControlDevice, IOpsSlotSocketMarkableDevice
    {
        /// <summary>
        /// Backing value for SlotSocketsMask; null or empty means the getter returns the localized
        /// default.
        /// </summary>
        private string _slotSocketsMask;

        /// <summary>
        /// Hides the base constant and holds the same value as the UgoType attribute's Version.
        /// </summary>
        public new const int Version = 26;

        public OpsControlDevice(IAcadNet net, IContainer container) : base(net, container)
        {
        }

        /// <summary>
        /// Resolves the container from CwPlatform for callers that have only the net, then chains
        /// to the main constructor.
        /// </summary>
        public OpsControlDevice(IAcadNet net) : this(net, CwPlatform.Resolve<IContainer>())
        {
        }

        /// <summary>
        /// Typed view of DbRef; null when DbRef is another record type, which is why several
        /// members below guard against a missing record.
        /// </summary>
        public DbOpsControlDevice Db => DbRef as DbOpsControlDevice;

        #region overrides

        /// <summary>
        /// Placeholder record used when no real database entry is attached.
        /// </summary>
        protected override IDbObject EmptyDbRef() => DbOpsControlDevice.EmptyObjRef;

        #endregion

        #region Implementation of IOpsControlDevice

        [UgoProperty]
        [Property(Text = ObjectLibOpsLocalizationDictionary.NumberControlDevice, Category = PlatformLocalizationDictionary.MainCategory)]
        public string ControlDeviceNumber { get; set; }

        public string MarkControllerDevice => GetMarkOfControlDevice();

        /// <summary>
        /// Delegates to OpsDeviceMethods, passing this device as the source of both marks.
        /// </summary>
        public string MarkControlDeviceMarkControllerDevice => OpsDeviceMethods.MarkControlDeviceMarkControllerDevice(this);

        [UgoProperty]
        [Property(
            Text = CaeProjectLocalizationDictionary.SlotSocketsMaskPropertyName
            , Category = PlatformLocalizationDictionary.MainCategory
            , EditorType = typeof(SelectObjectEditor<SlotScocketControllerMaskSelector<OpsControlDevice>>)
        )]
        public string SlotSocketsMask
        {
            get
            {
                // An unset mask gives a localized pattern of device number then slot number. This
                // is the opposite order from the control-and-operation device's default.
                if (string.IsNullOrEmpty(_slotSocketsMask))
                    return $"<{ObjectLibOpsLocalizationDictionary.NumberControlAndOperationDevice.GetLocalizedString()}>.<{ObjectLibOpsLocalizationDictionary.SlotNumber.GetLocalizedString()}>";
                return _slotSocketsMask;
            }
            set => _slotSocketsMask = value;
        }

        /// <summary>
        /// Zero when the record is missing.
        /// </summary>
        public double Idevice => Db?.SupplyDutyCurrentOfAnnunciator ?? 0;

        #endregion

        public bool IsStartNewTrain => true;
        public override Enum Image => OpsImages.OpsImages.DeviceControlBlueSmall;

        public override bool IsMasterDevice => true;

        /// <summary>
        /// Unlike in the control-and-operation device, this flag is stored and editable, and it
        /// defaults to true both in code and in the UgoProperty default.
        /// </summary>
        [UgoProperty(DefValue = true), PropertyOrder(221)]
        [Property(Text = ObjectLibOpsLocalizationDictionary.FireProtectSystem,
            Category = PlatformLocalizationDictionary.AdditionallyCategory)]
        public bool IsFireProtectSystem { get; set; } = true;

        /// <summary>
        /// Builds the tooltip in display order: label, AppendCanalTooltip output, record name,
        /// mounting height in millimetres, then slot-socket details.
        /// </summary>
        protected override string GetTooltipString()
        {
            var sb = new StringBuilder();
            sb.Append($"{Label}\n");
            AppendCanalTooltip(sb);
            sb.AppendFormat(WireCommonLocalizationDictionary.WireCommon_DbName.GetLocalizedString(),
                Db.DbName);
            // Ends the record-name line; the mounting-height line instead appends its line break
            // to the format string.
            sb.AppendLine();
            sb.AppendFormat(ObjectLibOpsLocalizationDictionary.MountingHeight.GetLocalizedString() + "\n", MountingHeightMm);
            MakeSlotSocketTooltips(sb);
            return sb.ToString();
        }

        #region overrides

        public override string Category => ObjectLibOpsLocalizationDictionary.ControlDevice.GetLocalizedString();

        /// <summary>
        /// Can replace another object but can never be added to one.
        /// </summary>
        public override bool IsCanAddToObj => false;
        public override bool IsCanReplaceObj => true;

        #endregion

        #region IOpsCurrentControlDeviceShell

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

        public double MaxDutyCurrentOfAnnunciator => Db?.MaxDutyCurrentOfAnnunciator ?? 0;

        public double MaxFireCurrentOfAnnunciator => Db?.MaxFireCurrentOfAnnunciator ?? 0;

        /// <summary>
        /// Always true here, whereas the control-and-operation device reads train supply from its
        /// record.
        /// </summary>
        public bool IsTrainSupply => true;

        /// <summary>
        /// A missing record counts as no battery supply.
        /// </summary>
        public bool IsBatterySupply => Db != null && Db.IsBatterySupply;

        /// <summary>
        /// With no record the factor is 1; otherwise it comes from the record, and the same holds
        /// for K24 below.
        /// </summary>
        double Prisarix.OPS.Interfaces.OpsDeviceShells.IConsumerControlDevice.K12 => Db == null ? 1 : Db.K12;

        double Prisarix.OPS.Interfaces.OpsDeviceShells.IConsumerControlDevice.K24 => Db == null ? 1 : Db.K24;

        public bool HasBatteries => IsBatterySupply;


        /// <summary>
        /// The OpsDeviceHasBattery filter is attached to this property and to BatteryCount, which
        /// the control-and-operation device does not have.
        /// </summary>
        [UgoProperty]
        [PropertyOrder(105)]
        [TypeConverter(typeof(DbIdConverter<DbOpsStorageBattery>))]
        [DynamicPropertyFilter(typeof(OpsDeviceHasBattery))]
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
        /// Read-only value taken from the record, so the count changes only through the record.
        /// </summary>
        [PropertyOrder(106)]
        [DynamicPropertyFilter(typeof(OpsDeviceHasBattery))]
        [Property(Text = ObjectLibOpsLocalizationDictionary.LabelCompleteBattery,
            Category = ObjectLibOpsLocalizationDictionary.FeedingDevice,
            EditorType = typeof(DbIdEditorT<DbOpsStorageBattery>),
            HasResetMenuItem = true
        )]
        public int BatteryCount => Db.BatteryCount;

        #endregion

        /// <summary>
        /// Forwards the interface label to the inherited ObjectLabel, so both names share one
        /// value.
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
