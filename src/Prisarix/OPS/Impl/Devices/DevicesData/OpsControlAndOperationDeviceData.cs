/*
 * Describes a control-and-actuating device in the OPS data model, linked to a
 * DbOpsControlAndOperationDevice record through DbRef. Electrical, battery and chain values are
 * read through the typed Db property. Each of those reads falls back to a fixed default when no
 * such record is attached, except BatteryCount, which reads Db directly. Marking and addressing
 * strings come from base-class helpers and from whatever node sits in this device's master slot.
 * The device reports itself as a master that always starts a new train, and it returns false for
 * IsCanReplaceObj.
 */
using System;
using System.ComponentModel;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE.Model;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.Common.Extensions;
using Prisarix.Controls;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Impl;
using static Prisarix.OPS.Impl.PropertyVisible.PropertyVisible;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Static;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.Utils;
using Prisarix.Acad.Objects;
using Prisarix.Data.UI;
using Prisarix.Electrica;
using Prisarix.SCS;
using Prisarix.CAE;
using Prisarix.CAE.Db;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.MarkableService;
using Prisarix.Kit.Editors;
using Prisarix.ObjectLib.WireCommon.IFaces;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.Impl.Devices.DevicesData
{
    /// <summary>
    /// Maps this class to DbOpsControlAndOperationDevice. UgoType registers it under id 5053 with
    /// the Version constant declared below, which hides the base class's Version through new.
    /// </summary>
    [DbMapType(typeof(DbOpsControlAndOperationDevice))]
    [UgoType(5053, Version = Version, Text = ObjectLibOpsLocalizationDictionary.ControlAndActuatingDeviceSimple)]
    public sealed class OpsControlAndOperationDeviceData : OpsDeviceData, 
        IOpsControlAndOperationDevice, //ДУиО
        ILabeledObjectDependencies, //схемы
        ICaeSubFiderObjects, //Маркируемый объект для локальной группы
        IFidersShell, //Оболочка с фидером
        ICaeShell, 
        IMultiLetterCodeProvider, //позиционное обозначение
        IDwgSchemaListObject, //вкладка схема
        IBuildingInfoMark,
        IBatteryCompartment, //Параметры батарейного отсека
        IMasterDeviceNumberProvider,
        ICurrentProvider,
        IOpsDeviceWithKzProtection,
        IOpsSlotSocketMarkableDevice
    {
        /// <summary>
        /// Номер версии
        /// </summary>
        public new const int Version = 7;
        /// <summary>
        /// Passes the net to OpsDeviceData and sets nothing else. _slotSocketsMask therefore starts
        /// null, and SlotSocketsMask shows its localized default until a mask is assigned.
        /// </summary>
        public OpsControlAndOperationDeviceData(IAcadNet net) : base(net)
        { }

        #region Реализация IRefToDb
        /// <summary>
        /// Typed view of DbRef. It is null when DbRef holds a record of another type, which is why
        /// the members below use Db?. with fallbacks.
        /// </summary>
        public DbOpsControlAndOperationDevice Db => DbRef as DbOpsControlAndOperationDevice;

        /// <summary>
        /// Получить пустую ссылку на обьект доступа к данным
        /// </summary>
        /// <returns>Ссылка</returns>
        protected override IDbObject EmptyDbRef()
        { return DbOpsControlAndOperationDevice.EmptyObjRef; }
        #endregion


        public override object SelectUgoOpsDeviceData()
        {
            // Asks for the UGO name registered for the OpsControlAndOperationDevice shell type,
            // not for this data class.
            return GetUgoName(typeof(OpsControlAndOperationDevice));
        }

        ///<inheritdoc/>
        [UgoProperty]
        [Property(Text = ObjectLibOpsLocalizationDictionary.ControlDeviceNumber_2, Category = PlatformLocalizationDictionary.Group_Base)]
        public String ControlDeviceNumber { get; set; }

        /// <summary>
        /// Признак начала новой цепочки
        /// </summary>
        public bool IsStartNewTrain
        {
            get
            {
                // Constant: it depends on neither Db nor any link state.
                return true;
            }
        }

        public override bool IsMasterDevice
        {
            get
            {
                // Overrides the base to return true unconditionally, whatever record or slot the
                // device has.
                return true;
            }
        }

        public override Enum Image
        {
            get
            {
                return OpsImages.OpsImages.UgoControlAndOperationUnit;
            }
        }

        public bool IsCanReplaceObj
        {
            get
            {
                // Fixed false here, while OpsControlDeviceData returns true for the same property.
                return false;
            }
        }

        /// <inheritdoc/>
        public string ControlDevice
        {
            get
            {
                // Finds whatever node occupies this device's master slot; the result may be null
                // or of an unrelated type.
                var controlDeviceObject = GetNodeOfMasterSlot(this);

                // Only an IOpsControlDevice supplies a number; a null node or any other type falls
                // through to the placeholder.
                if (controlDeviceObject is IOpsControlDevice controlDevice)
                    return controlDevice.ControlDeviceNumber;

                // Placeholder returned when no control device is found in the master slot.
                return "X";
            }
        }

        ///<inheritdoc/>
        [UgoProperty(DefValue = OpsNotifierSystemTypeEnum.Fire)]
        [PropertyOrder(220)]
        [Property(Text = ObjectLibOpsLocalizationDictionary.NotifierSystemType, Category = PlatformLocalizationDictionary.Group_Additional)]
        public OpsNotifierSystemTypeEnum FireSecuritySystemType { get; set; }

        /// <inheritdoc />
        [PropertyOrder(221)]
        [Property(Text = ObjectLibOpsLocalizationDictionary.IsFireProtectSystem, Category = PlatformLocalizationDictionary.Group_Additional)]
        public bool IsFireProtectSystem
        {
            get
            {
                // Derived value: true only when FireSecuritySystemType is Fire, so switching the
                // system type changes this flag too.
                return FireSecuritySystemType == OpsNotifierSystemTypeEnum.Fire;
            }
            // The empty setter discards assigned values, so the flag can only change through
            // FireSecuritySystemType.
            set
            { }
        }

        public bool HasKzDevice
        {
            get
            {
                // Gives false when no database record is attached.
                return Db?.HasKzIsolationDevice ?? false;
            }
        }

        public bool KzChainAllowed
        {
            get
            {
                // The record is read once into a local, so both type checks below see the same
                // object.
                var dbDevice = Db;
                if (dbDevice == null)
                    return false;
                // Only the LevelDevice and ActuatingDevice types allow a chain; any other type, or
                // a missing record, yields false.
                if (dbDevice.DbControlAndOperationDeviceType == OpsControlAndOperationDeviceTypeEnum.LevelDevice)
                    return true;
                if (dbDevice.DbControlAndOperationDeviceType == OpsControlAndOperationDeviceTypeEnum.ActuatingDevice)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Backing field for SlotSocketsMask; a null or empty value means the localized default
        /// mask is used.
        /// </summary>
        private string _slotSocketsMask;

        /// <summary>
        /// Маска адресации слотов и розеток
        /// </summary>
        [UgoProperty(DefValue = "<Номер устройства>.<Номер шлейфа>")]
        [Property(Text = CaeProjectLocalizationDictionary.SlotScocketMask, Category = PlatformLocalizationDictionary.Group_Base, EditorType = typeof(SelectObjectEditor<SlotScocketControllerMaskSelector<OpsControlAndOperationDeviceData>>))]
        public string SlotSocketsMask
        {
            get
            {
                // Example: with no stored mask, it returns "<" + localized DeviceNumber + ">.<" +
                // localized ControlDeviceNumber_2 + ">". The default is rebuilt on every read, so
                // it follows the current UI language. Any non-empty stored value is returned
                // unchanged.
                return String.IsNullOrEmpty(_slotSocketsMask) ? $"<{ObjectLibOpsLocalizationDictionary.DeviceNumber.GetLocalizedString()}>.<{ObjectLibOpsLocalizationDictionary.ControlDeviceNumber_2.GetLocalizedString()}>" : _slotSocketsMask;
            }
            set { _slotSocketsMask = value; }
        }

        public string MarkControllerDevice => GetMarkOfControlDevice();

        public string MarkTrainNumber => TrainNumberForMarkingStr;

        public string MarkSlaveTrainNumber => GetSlaveTrainNumber();

        public string MarkSlaveTrainLabel => GetSlaveTrainLabel();
        /// <summary>
        /// The address used for train marking is the base device address property.
        /// </summary>
        public string AddressTrainNumber => DeviceAddressPrp;

        public string Category => ObjectLibOpsLocalizationDictionary.ControlAndActuatingDeviceSimple.GetLocalizedString();

        /// <summary>
        /// Returns the same value as MarkControllerDevice, so both always agree.
        /// </summary>
        public string MasterDeviceNumber => MarkControllerDevice;

        [PropertyOrder(299)]
        [UgoProperty]
        [Property(Text = ObjectLibOpsLocalizationDictionary.OpsSumCurrentCalcMode, Category = ObjectLibOpsLocalizationDictionary.Tab_CalcOps)]
        public CurrentCalcMode CurrentCalcMode { get; set; }

        /// <summary>
        /// ReadOnly only affects the property grid; code can still set this value, and nothing in
        /// this class computes it.
        /// </summary>
        [PropertyOrder(300)]
        [UgoProperty]
        [Property(Text = ObjectLibOpsLocalizationDictionary.IstandBy, Category = ObjectLibOpsLocalizationDictionary.Tab_CalcOps, ReadOnly = true)]
        /// <inheritdoc />
        public double IstandBy { get; set; }

        [PropertyOrder(301)]
        [UgoProperty]
        [Property(Text = ObjectLibOpsLocalizationDictionary.Ialarm, Category = ObjectLibOpsLocalizationDictionary.Tab_CalcOps, ReadOnly = true)]
        /// <inheritdoc />
        public double Ialarm { get; set; }

        /// <inheritdoc />
        double IConsumerControlDevice.K12 => Db?.K12 ?? 1;

        /// <inheritdoc />
        double IConsumerControlDevice.K24 => Db?.K24 ?? 1;

        /// <inheritdoc />
        public double MaxDutyCurrentOfAnnunciator => Db?.MaxDutyCurrentOfAnnunciator ?? 0;

        /// <inheritdoc />
        public double MaxFireCurrentOfAnnunciator => Db?.MaxFireCurrentOfAnnunciator ?? 0;

        /// <inheritdoc />
        public bool IsTrainSupply => Db?.TrainSupply ?? true;

        /// <inheritdoc />
        public bool IsBatterySupply => Db?.IsBatterySupply ?? false;

        /// <summary>
        /// Defaults differ by member when no record is attached: K12 and K24 give 1, the currents
        /// give 0, IsTrainSupply gives true, and IsBatterySupply gives false.
        /// </summary>
        public double Idevice => Db?.SupplyDutyCurrentOfAnnunciator ?? 0;

        /// <inheritdoc />
        public bool HasBatteries => IsBatterySupply;

        /// <inheritdoc />
        [UgoProperty]
        [PropertyOrder(105)]
        [TypeConverter(typeof(DbIdConverter<DbOpsStorageBattery>))]
        [Property(Text = ObjectLibOpsLocalizationDictionary.BatteryTitle,
            Category = ObjectLibOpsLocalizationDictionary.BatteryCompartment,
            EditorType = typeof(DbIdEditorT<DbOpsStorageBattery>),
            HasResetMenuItem = true)]
        public int BatteryDbId { get; set; }

        /// <inheritdoc />
        public DbOpsStorageBattery Battery => ((IItemObject)Net.DatabaseObjects.GetDataObject(typeof(DbOpsStorageBattery), BatteryDbId))?.Object as DbOpsStorageBattery;

        /// <inheritdoc />
        [PropertyOrder(106)]
        [Property(Text = ObjectLibOpsLocalizationDictionary.BatteryCount,
            Category = ObjectLibOpsLocalizationDictionary.BatteryCompartment, 
            EditorType = typeof(DbIdEditorT<DbOpsStorageBattery>),HasResetMenuItem = true)]
        public int BatteryCount => Db.BatteryCount;

        /// <summary>
        /// The explicit IBusDevice.Db returns the base class's Db. It is needed because the public
        /// Db here hides it with a narrower type.
        /// </summary>
        IDbObject IBusDevice.Db => base.Db;
    }
}
