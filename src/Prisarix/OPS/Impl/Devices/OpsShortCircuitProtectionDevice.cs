/*
 * Models a short-circuit protection device on a bus, backed by a DbOpsShortCircuitProtectionDevice
 * record reached through DbRef. The record is picked on the property page through DbIdPrp, and the
 * currents, supply flags and battery count are read from it; only the current and supply members
 * fall back to defaults when no record is attached. The tooltip is built from the label, channel
 * text, database name, an optional master line, the mounting height and slot socket lines, in that
 * order. Marking strings come from OpsDeviceMethods or from base members, and the device refuses
 * to connect to another device of its own kind.
 */
#region using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Text;
using Prisarix.Acad;
using Prisarix.CAE.Composer;
using Prisarix.CAE.Localization;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Graphic;
using Prisarix.Kit;
using Prisarix.Kit.Editors;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Impl.Devices.DevicesData;
using static Prisarix.OPS.Impl.PropertyVisible.PropertyVisible;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Static;
using Prisarix.Platform.Platform;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Utils;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS;
using Prisarix.Platform.Localization;
using Prisarix.OPS.Impl.PropertyVisible;
using IContainer = Prisarix.Platform.Platform.IContainer;

#endregion

namespace Prisarix.OPS.Impl.Devices
{
    /// <inheritdoc cref="IOpsShortCircuitProtectionDevice"/>
    [MainImplementedInterface(typeof(IOpsShortCircuitProtectionDevice), DeviceCreateType.Bus)]
    [UgoType(5044, Version = Version, Text = ObjectLibOpsLocalizationDictionary.OpsShortCircuitDevice)]
    [DbMapType(typeof(DbOpsShortCircuitProtectionDevice))]
    public sealed class OpsShortCircuitProtectionDevice : OpsDevice, IOpsShortCircuitProtectionDevice, IOpsSlotSocketMarkableDevice
    {
        /// <summary>
        /// Serialized type version of this device.
        /// </summary>
        public const int Version = 21;

        #region Constructor
        /// <inheritdoc cref="OpsShortCircuitProtectionDevice"/>
        public OpsShortCircuitProtectionDevice(IAcadNet net, IContainer container) : base(net, container)
        {
        }
        /// <inheritdoc cref="OpsShortCircuitProtectionDevice"/>
        public OpsShortCircuitProtectionDevice(IAcadNet net) : this(net, CwPlatform.ResolveNotNull<IContainer>())
        {
        }
        /// <summary>
        /// Because of the as cast, this is null whenever DbRef holds some other record type, so
        /// callers reading it directly depend on a matching record being attached.
        /// </summary>
        public new DbOpsShortCircuitProtectionDevice Db => DbRef as DbOpsShortCircuitProtectionDevice;

        /// <summary>
        /// Supplies the record type's shared EmptyObjRef as this device's empty reference.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbOpsShortCircuitProtectionDevice.EmptyObjRef;
        }

        #endregion

        #region Свойства
        /// <summary>
        /// RefreshProperties.All makes the property grid re-read every property after a new record
        /// is chosen, so values that come from the record update on the page.
        /// </summary>
        [PropertyOrder(101)]
        [Property(Text = PlatformLocalizationDictionary.List, Category = PlatformLocalizationDictionary.ES_Operating, HasResetMenuItem = true)]
        [PropPageButton(Text = PlatformLocalizationDictionary.List, Icon = Prisarix.Data.Images.Help, HandlerType = typeof(DbIdEditorButtonHandler))]
        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof(DbIdConverterWithSelector<OpsDeviceDbIdPtrSelector>))]
        [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(System.Drawing.Design.UITypeEditor))]
        public override int DbIdPrp
        {
            get => DbId;
            set => DbId = value;
        }
        #endregion

        #region Методы

        public override bool IsCanAddToObj => true;

        public override Enum Image => OpsImages.OpsImages.SCS;
        public void RenumberStructureElements()
        {
            this.RenumberStructure();
        }
        #endregion

        #region Tooltips

        protected override string GetTooltipString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(Label + "\n");
            AppendCanalTooltip(builder);
            // The database-name format takes only Db.DbName as its argument, and the next line
            // ends it with a line break.
            builder.AppendFormat(WireCommonLocalizationDictionary.DbName.GetLocalizedString(), Db.DbName);
            builder.AppendLine();

            string str = GetMasterStr();
            if (!string.IsNullOrEmpty(str))
            {
                // The master line is added only when a master string exists, so a tooltip without
                // one has no empty line.
                builder.AppendFormat(ObjectLibOpsLocalizationDictionary.MasterText.GetLocalizedString() + "\n", str);
            }
            // The mounting height line is always written, even when the value is zero.
            builder.AppendFormat(ObjectLibOpsLocalizationDictionary.MountingHeightText.GetLocalizedString() + "\n", MountingHeightMm);

            // Slot socket lines are appended last, after the fixed header lines.
            MakeSlotSocketTooltips(builder);

            return builder.ToString();
        }

        #endregion
        #region Implementation of IOpsDevice

        /// <summary>
        /// Both marks take only the MarkDevice part of the result returned by OpsDeviceMethods.
        /// </summary>
        public string MarkControlDevice => OpsDeviceMethods.MarkControlDevice(this).MarkDevice;
        public string MarkControllerDevice => OpsDeviceMethods.MarkControllerDevice(this).MarkDevice;
        public string MarkSlaveTrainNumber => OpsDeviceMethods.MarkSlaveTrainNumber(this);
        public string MarkSlaveTrainLabel => GetSlaveTrainLabel();
        public string MarkTrainNumber => TrainNumberForMarkingStr;
        /// <summary>
        /// The address here is the device address property, returned unchanged.
        /// </summary>
        public string AddressTrainNumber => DeviceAddressPrp;

        public override string Category => ObjectLibOpsLocalizationDictionary.OpsShortCircuitDevice.GetLocalizedString();

        #endregion

        #region Implementation of ICurrentProvider

        /// <summary>
        /// Without a database record both currents count as zero.
        /// </summary>
        double ICurrentProvider.IstandBy => Db?.DutyCurrent ?? 0;
        /// <summary>
        /// The alarm current reads FireCurrent, while the standby current reads DutyCurrent.
        /// Without a record both are 0.
        /// </summary>
        double ICurrentProvider.Ialarm => Db?.FireCurrent ?? 0;
        /// <summary>
        /// Without a record the device counts as bus-powered and not battery-powered.
        /// </summary>
        public bool IsTrainSupply => Db?.TrainSupply ?? true;
        public bool IsBatterySupply => Db?.IsBatterySupply ?? false;
        #endregion

        #region Implementation of IBatteryCompartment

        /// <summary>
        /// Batteries are present exactly when the database record says the device is
        /// battery-supplied.
        /// </summary>
        public bool HasBatteries => IsBatterySupply;

        #endregion
        /// <summary>
        /// The battery id is shown only when the OpsDeviceHasBattery filter lets it through. A
        /// value of 0, or an id with no matching object, leaves Battery null.
        /// </summary>
        [UgoProperty]
        [PropertyOrder(105)]
        [TypeConverter(typeof(DbIdConverter<DbOpsStorageBattery>))]
        [DynamicPropertyFilter(typeof(OpsDeviceHasBattery))]
        [Property(Text = ObjectLibOpsLocalizationDictionary.BatteryPrp, Category = ObjectLibOpsLocalizationDictionary.ConnectCategory, EditorType = typeof(DbIdEditorT<DbOpsStorageBattery>), HasResetMenuItem = true)]
        public int BatteryDbId { get; set; }
        /// <summary>
        /// Null when no battery object with this id is found.
        /// </summary>
        public DbOpsStorageBattery Battery => Net.DatabaseObjects.GetDataObject(typeof(DbOpsStorageBattery), BatteryDbId)?.Object as DbOpsStorageBattery;

        /// <summary>
        /// Read-only and taken straight from the database record, which it assumes exists.
        /// </summary>
        [PropertyOrder(106)]
        [DynamicPropertyFilter(typeof(OpsDeviceHasBattery))]
        [Property(Text = ObjectLibOpsLocalizationDictionary.BatteriesCountPrp, Category = ObjectLibOpsLocalizationDictionary.ConnectCategory, EditorType = typeof(DbIdEditorT<DbOpsStorageBattery>), HasResetMenuItem = true)]
        public int BatteryCount => Db.BatteryCount;


        #region Overrides of OpsDevice

        /// <summary>
        /// Refuses to connect to another isolator of the same kind; any other bus device is
        /// accepted.
        /// </summary>
        public override bool IsCanConnectWith(IBusDevice device)
        {
            // A null device is not an IOpsShortCircuitProtectionDevice, so null also gives true.
            // Only another device of this kind gives false.
            return !(device is IOpsShortCircuitProtectionDevice);
        }
        #endregion
        /// <summary>
        /// May hold null or an empty string; the getter below puts the placeholder in its place.
        /// </summary>
        private string _slotSocketsMask;
        [UgoProperty]
        [Property(Text = CaeProjectLocalizationDictionary.PortsMask,
            EditorType = typeof(SelectObjectEditor<SlotScocketControllerMaskSelector<OpsShortCircuitProtectionDevice>>), Category = PlatformLocalizationDictionary.ES_Operating)]
        public string SlotSocketsMask
        {
            // An empty or null mask shows a localized placeholder in angle brackets instead of
            // blank text.
            get { return string.IsNullOrEmpty(_slotSocketsMask) ? ("<" + ObjectLibOpsLocalizationDictionary.SlotSokets.GetLocalizedString() + ">") : _slotSocketsMask; }
            // The value is stored as given, with no check. If the placeholder text is written
            // back, it is kept and from then on read as a real mask.
            set { _slotSocketsMask = value; }
        }

        #region Implementation of IMasterDeviceNumberProvider

        /// <summary>
        /// The master device number is the controller mark, so both give the same string.
        /// </summary>
        public string MasterDeviceNumber => MarkControllerDevice;

        #endregion

        /// <summary>
        /// Explicit implementation that reads and writes the base ObjectLabel unchanged.
        /// </summary>
        string IOpsDevice.ObjectLabel
        {
            get { return base.ObjectLabel; }
            set
            {
                base.ObjectLabel = value;
            }
        }

        /// <summary>
        /// Through IBusDevice callers get the untyped base record, while the public Db property
        /// gives the typed cast, which can be null.
        /// </summary>
        IDbObject IBusDevice.Db => base.Db;
    }
}
