/*
 * Wraps a DbOpsShortCircuitProtectionDevice record as a placed device and exposes it to the
 * property grid, to marking and to current calculations. The grid edits the bound record id, a
 * slot-socket mask and a battery record id. The marking strings come from OpsDeviceMethods, from
 * helpers on this device or from inherited members. Duty and fire currents and the supply flags
 * are read from the bound record, with fixed defaults when none is bound. Connection checks reject
 * any other short-circuit protection device.
 */
using System;
using System.Drawing.Design;
using Prisarix.Acad;
using JetBrains.Annotations;
using Prisarix.CAE.Localization;
using Prisarix.CAE.UI.Markable;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Kit.Editors;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Db.DbTables;
using Prisarix.OPS.Db.DbTables.DbDevices;
using static Prisarix.OPS.Impl.PropertyVisible.PropertyVisible;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Static;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Utils;
using System.ComponentModel;
using Prisarix.OPS.Impl.PropertyVisible;
using Prisarix.Platform.Localization;
using IContainer = Prisarix.Platform.Platform.IContainer;
using CaeProjectLocalization = Prisarix.CAE.Localization.CaeProjectLocalizationDictionary;
using ObjectLibOpsLocalization = Prisarix.OPS.Localization.ObjectLibOpsLocalizationDictionary;
using PlatformLocalization = Prisarix.PlatformLocalizationDictionary;

namespace Prisarix.OPS.Impl.Devices.DevicesData
{
    [DbMapType(typeof(DbOpsShortCircuitProtectionDevice))]
    [UgoType(5051, Version = Version, Text = ObjectLibOpsLocalization.ShortCircuitProtectionDeviceName)]
    public sealed class OpsShortCircuitProtectionDeviceData : OpsDeviceData, IOpsShortCircuitProtectionDevice, ICurrentProvider, IOpsSlotSocketMarkableDevice
    {
        /// <summary>
        /// Backing value for SlotSocketsMask; null or empty means no sockets are selected.
        /// </summary>
        private string _slotSocketsMask;
        /// <summary>Версия.</summary>
        public const int Version = 5;

        public OpsShortCircuitProtectionDeviceData(IAcadNet net, IContainer container)
            : base(net, container)
        { }

        /// <summary>
        /// Resolves the platform container and chains to the two-argument constructor.
        /// </summary>
        public OpsShortCircuitProtectionDeviceData(IAcadNet net)
          : this(net, CwPlatform.ResolveNotNull<IContainer>())
        { }

        /// <summary>Db-элемент.</summary>
        public DbOpsShortCircuitProtectionDevice? Db => this.DbRef as DbOpsShortCircuitProtectionDevice;

        /// <summary>
        /// Supplies this type's empty record, so an unbound instance's reference has the same type
        /// that Db casts to.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbOpsShortCircuitProtectionDevice.EmptyObjRef;
        }

        /// <summary>Идентификатор из бд.</summary>
        [PropertyOrder(101)]
        [Property(Text = PlatformLocalization.Device, Category = PlatformLocalization.Display, HasResetMenuItem = true)]
        [PropPageButton(Text = PlatformLocalization.Device, Icon = Prisarix.Data.Images.SearchDev2, HandlerType = typeof(DbIdEditorButtonHandler))]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
        [TypeConverter(typeof(DbIdConverterWithSelector<DeviceDataDbIdPrp>))]
        public override int DbIdPrp
        {
            // The grid property is a plain alias of DbId; RefreshProperties.All makes the grid
            // re-read every property after a change, because values such as BatteryCount are read
            // from the newly bound record.
            get => this.DbId;
            set => this.DbId = value;
        }

        /// <summary>Возвращает условное обозначение устройства.</summary>
        public override object SelectUgoOpsDeviceData()
        {
            // The symbol name is looked up by the shape type OpsShortCircuitProtectionDevice, not
            // by this data type.
            return this.GetUgoName(typeof(OpsShortCircuitProtectionDevice));
        }

        /// <summary>
        /// Unconditionally true, so this device can always be added to an object.
        /// </summary>
        public override bool IsCanAddToObj => true;

        /// <summary>Возвращает иконку прибора.</summary>
        public override Enum Image => OpsImages.OpsImages.ShortCircuit_Protection_Device;

        public void RenumberStructureElements()
        {
            // Renumbering is done entirely by the shared extension helper, which is given this
            // device.
            OpsShortCircuitExtensions.RenumberStructure(this);
        }

        /// <summary>Выбранные разъемы потребителей</summary>
        [UgoProperty]
        [Property(Text = CaeProjectLocalization.SlotSocketsMask, Category = PlatformLocalization.Display, EditorType = typeof(SelectObjectEditor<SlotScocketControllerMaskSelector<OpsShortCircuitProtectionDeviceData>>))]
        public string SlotSocketsMask
        {
            get
            {
                // With no mask set, the getter returns "<" plus the localized NotNeed text plus
                // ">", so it never returns null or empty; the setter stores what it receives
                // unchanged.
                if (string.IsNullOrEmpty(this._slotSocketsMask))
                    return "<" + ObjectLibOpsLocalization.NotNeed.GetLocalizedString() + ">";
                return this._slotSocketsMask;
            }
            set => this._slotSocketsMask = value;
        }

        /// <summary>
        /// Only the MarkDevice text of the helper's result is used.
        /// </summary>
        public string MarkControlDevice => OpsDeviceMethods.MarkControlDevice(this).MarkDevice;

        /// <inheritdoc />
        public string MarkControllerDevice => OpsDeviceMethods.MarkControllerDevice(this).MarkDevice;

        /// <summary>
        /// The train-marking members below map onto helpers and inherited values: the slave train
        /// label comes from GetSlaveTrainLabel, the train number from TrainNumberForMarkingStr, and
        /// the address from DeviceAddressPrp.
        /// </summary>
        public string MarkSlaveTrainNumber => OpsDeviceMethods.MarkSlaveTrainNumber(this);
        
        public string MarkSlaveTrainLabel => GetSlaveTrainLabel();
        
        public string MarkTrainNumber => TrainNumberForMarkingStr;

        public string AddressTrainNumber => DeviceAddressPrp;

        /// <inheritdoc />
        public string MasterDeviceNumber => MarkControllerDevice;

        /// <summary>
        /// Every instance reports the same localized device name as its category.
        /// </summary>
        public string Category => ObjectLibOpsLocalization.ShortCircuitProtectionDeviceName.GetLocalizedString();
        
        /// <inheritdoc />
        double ICurrentProvider.IstandBy => Db?.DutyCurrent ?? 0;

        /// <inheritdoc />
        double ICurrentProvider.Ialarm => Db?.FireCurrent ?? 0;

        /// <summary>
        /// Defaults apply when no record is bound: train supply is true, battery supply is false,
        /// and both currents above report 0.
        /// </summary>
        public bool IsTrainSupply => Db?.TrainSupply ?? true;

        public bool IsBatterySupply => Db?.IsBatterySupply ?? false;

        /// <summary>
        /// Battery presence is simply the record's battery-supply flag.
        /// </summary>
        public bool HasBatteries => IsBatterySupply;

        /// <summary>Идентификатор аккумулятора из бд.</summary>
        [UgoProperty]
        [PropertyOrder(105)]
        [TypeConverter(typeof(DbIdConverter<DbOpsStorageBattery>))]
        [DynamicPropertyFilter(typeof(OpsDeviceHasBattery))]
        [Property(
            Text = ObjectLibOpsLocalization.BatteryNameBracket, 
            Category = ObjectLibOpsLocalization.AdditionalProperties, 
            EditorType = typeof(DbIdEditorT<DbOpsStorageBattery>), 
            HasResetMenuItem = true)]
        public int BatteryDbId { get; set; }

        /// <summary>Аккумулятор.</summary>
        public DbOpsStorageBattery? Battery => (Net.DatabaseObjects.GetDataObject(typeof(DbOpsStorageBattery), BatteryDbId))?.Object as DbOpsStorageBattery;

        /// <summary>Количество аккумуляторов.</summary>
        [PropertyOrder(106)]
        [DynamicPropertyFilter(typeof(OpsDeviceHasBattery))]
        [Property(
            Text = ObjectLibOpsLocalization.BatteryCount,
            Category = ObjectLibOpsLocalization.AdditionalProperties, 
            EditorType = typeof(DbIdEditorT<DbOpsStorageBattery>), 
            HasResetMenuItem = true)]
        public int BatteryCount => Db.BatteryCount;
        
        /// <summary>
        /// Accepts every device except one implementing IOpsShortCircuitProtectionDevice; for
        /// example, two instances of this class cannot be connected to each other.
        /// </summary>
        public override bool IsCanConnectWith(IBusDevice device)
        {
            return device is not IOpsShortCircuitProtectionDevice;
        }

        /// <summary>Db-элемент.</summary>
        IDbObject IBusDevice.Db => base.Db;
    }
}
