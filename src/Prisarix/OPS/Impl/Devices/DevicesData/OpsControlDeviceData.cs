/*
 * Describes a control device in the OPS data model, linked to a DbOpsControlDevice record through
 * DbRef and built on OpsSynchronizedDeviceData with a platform IContainer. Record-backed values
 * are read through Db and fall back to defaults when no record is attached, except BatteryCount,
 * which reads Db directly. Unlike OpsControlAndOperationDeviceData, train supply is fixed at true.
 * Fire protection here is a stored flag defaulting to true. The device can be replaced but not
 * added to an object. Its battery properties pass through the OpsDeviceHasBattery dynamic filter.
 */
using System;
using System.ComponentModel;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE.Model;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.Common.Extensions;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Electrica;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Static;
using Prisarix.OPS.Db.DbTables.DbDevices;
using static Prisarix.OPS.Impl.PropertyVisible.PropertyVisible;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Platform;
using Prisarix.Reflection;
using Prisarix.Utils;
using Prisarix.Acad.Objects;
using Prisarix.Data.UI;
using Prisarix.SCS;
using Prisarix.OPS.Db.Enums;
using Prisarix.CAE;
using Prisarix.CAE.Db;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.MarkableService;
using Prisarix.Kit.Editors;
using Prisarix.ObjectLib.WireCommon.IFaces;
using Prisarix.Platform.Localization;
using Prisarix.OPS.Impl.PropertyVisible;
using IContainer = Prisarix.Platform.Platform.IContainer;

namespace Prisarix.OPS.Impl.Devices.DevicesData
{
    /// <summary>
    /// ДУиО
    /// </summary>
    [DbMapType(typeof(DbOpsControlDevice))]
    [UgoType(5050, Version = Version, Text = ObjectLibOpsLocalizationDictionary.ControlDevice)]
    public sealed class OpsControlDeviceData : OpsSynchronizedDeviceData, 
        IOpsControlDevice,
        ILabeledObjectDependencies, //схемы
        ICaeSubFiderObjects, //Маркируемый объект для локальной группы
        IFidersShell, //Оболочка с фидером
        ICaeShell, 
        IMultiLetterCodeProvider, //позиционное обозначение
        IDwgSchemaListObject, //вкладка схема
        IBuildingInfoMark,
        IBatteryCompartment, //Параметры батарейного отсека
        IOpsSchemaObject,
        ICurrentProvider,
        IOpsSlotSocketMarkableDevice
       
    {
// ReSharper disable once UnusedMember.Local
        public const int Version = 8;// версия объекта
// ReSharper disable once UnusedMember.Local
        public OpsControlDeviceData(IAcadNet net, IContainer container) : base(net, container)
        { }
        
        /// <summary>
        /// Resolves the IContainer from the platform through CwPlatform.ResolveNotNull and chains
        /// to the constructor above, so both paths run the same base setup.
        /// </summary>
        public OpsControlDeviceData(IAcadNet net) : this(net, CwPlatform.ResolveNotNull<IContainer>())
        { }
        #region Реализация IRefToDb

        /// <summary>
        /// Получить пустую ссылку на обьект доступа к данным
        /// </summary>
        /// <returns>Ссылка</returns>
        protected override IDbObject EmptyDbRef()
        { return DbOpsControlDevice.EmptyObjRef; }
        #endregion

        #region Переопределение методов и свойств IDbObject

        /// <summary>
        /// Typed view of DbRef; it is null for any other record type, hence the Db?. fallbacks
        /// below.
        /// </summary>
        public DbOpsControlDevice Db => DbRef as DbOpsControlDevice;

        #endregion

        #region Переопределение методов и свойств Ugo


        public override object SelectUgoOpsDeviceData()
        {
            // Uses the UGO name registered for the OpsControlDevice shell type.
            return GetUgoName(typeof(OpsControlDevice));
        }
        #endregion

        /// <inheritdoc/>
        [UgoProperty]
        [Property(Text = ObjectLibOpsLocalizationDictionary.ControlDeviceNumber, Category = PlatformLocalizationDictionary.Group_Base)]
        public String ControlDeviceNumber { get; set; }
        /// <summary>
        /// Built by the base helper GetMarkOfControlDevice on each read.
        /// </summary>
        public string MarkControllerDevice => GetMarkOfControlDevice();

        /// <summary>
        /// Delegates the combined mark to OpsDeviceMethods, passing this device.
        /// </summary>
        public string MarkControlDeviceMarkControllerDevice => OpsDeviceMethods.MarkControlDeviceMarkControllerDevice(this);

        /// <summary>
        /// Backing field for SlotSocketsMask; a null or empty value selects the localized default
        /// mask.
        /// </summary>
        private string _slotSocketsMask;

        /// <summary>
        /// Маска адресации слотов и розеток
        /// </summary>
        [UgoProperty]
        [Property(Text = CaeProjectLocalizationDictionary.SlotScocketMask, Category = PlatformLocalizationDictionary.Group_Base, EditorType = typeof(SelectObjectEditor<SlotScocketControllerMaskSelector<OpsControlDeviceData>>))]
        public string SlotSocketsMask
        {
            get
            {
                // Example: with no stored mask, it returns "<" + localized ControlDeviceNumber_2 +
                // ">.<" + localized SlotSocketName_2 + ">". This differs from the
                // control-and-actuating device's default. A non-empty stored value is returned as
                // is.
                return String.IsNullOrEmpty(_slotSocketsMask) ? $"<{ObjectLibOpsLocalizationDictionary.ControlDeviceNumber_2.GetLocalizedString()}>.<{ObjectLibOpsLocalizationDictionary.SlotSocketName_2.GetLocalizedString()}>" : _slotSocketsMask;
            }
            set { _slotSocketsMask = value; }
        }

        /// <summary>
        /// Reads SupplyDutyCurrentOfAnnunciator from the record; it is 0 when no record is
        /// attached.
        /// </summary>
        public double Idevice => Db?.SupplyDutyCurrentOfAnnunciator ?? 0;


        /// <summary> Признак начала новой цепочки</summary>
        public bool IsStartNewTrain
        {
            get
            {
                // Constant, independent of record or link state.
                return true;
            }
        }

        /// <summary> Изображение для UGO</summary>
        public override Enum Image
        {
            get
            {
                return OpsImages.OpsImages.UgoControlDevice;
            }
        }

        /// <summary>
        /// Overrides the base to return true unconditionally.
        /// </summary>
        public override bool IsMasterDevice
        {
            get
            {
                return true;
            }
        }

        ///<inheritdoc/>
        [UgoProperty(DefValue = true)]
        [PropertyOrder(221)]
        [Property(Text = ObjectLibOpsLocalizationDictionary.IsFireProtectSystem, Category = PlatformLocalizationDictionary.Group_Additional)]
        public bool IsFireProtectSystem { get; set; } = true;

        /// <summary>
        /// Looks up the localized text on each read, so it follows the current language.
        /// </summary>
        public string Category => ObjectLibOpsLocalizationDictionary.ControlDevice.GetLocalizedString();

        /// <summary>
        /// Overrides the base to forbid adding this device to an object.
        /// </summary>
        public override bool IsCanAddToObj
        {
            get { return false; }
        }

        /// <summary>
        /// Fixed true, the opposite of the control-and-actuating device.
        /// </summary>
        public bool IsCanReplaceObj => true;


        /// <summary>
        /// Chosen by the user on the calculation tab; IstandBy and Ialarm below are only stored
        /// here, not computed.
        /// </summary>
        [PropertyOrder(299)]
        [UgoProperty]
        [Property(Text = ObjectLibOpsLocalizationDictionary.OpsSumCurrentCalcMode, Category = ObjectLibOpsLocalizationDictionary.Tab_CalcOps)]
        public CurrentCalcMode CurrentCalcMode { get; set; }

        /// <summary>
        /// Ток в дежурном режиме (А)
        /// </summary>
        [PropertyOrder(300)]
        [UgoProperty]
        [Property(Text = ObjectLibOpsLocalizationDictionary.IstandBy, Category = ObjectLibOpsLocalizationDictionary.Tab_CalcOps, ReadOnly = true)]
        public double IstandBy { get; set; }

        /// <summary>
        /// Ток в тревожном режиме (А)
        /// </summary>
        [PropertyOrder(301)]
        [UgoProperty]
        [Property(Text = ObjectLibOpsLocalizationDictionary.Ialarm, Category = ObjectLibOpsLocalizationDictionary.Tab_CalcOps, ReadOnly = true)]
        public double Ialarm { get; set; }

        /// <inheritdoc />
        public double MaxDutyCurrentOfAnnunciator => Db?.MaxDutyCurrentOfAnnunciator ?? 0;

        /// <inheritdoc />
        public double MaxFireCurrentOfAnnunciator => Db?.MaxFireCurrentOfAnnunciator ?? 0;

        /// <inheritdoc />
        public bool IsTrainSupply => true;

        /// <inheritdoc />
        public bool IsBatterySupply => Db?.IsBatterySupply ?? false;
        /// <summary>
        /// K12 and K24 are explicit IConsumerControlDevice members that default to 1 without a
        /// record. IsTrainSupply above stays true even when a record exists.
        /// </summary>
        double IConsumerControlDevice.K12 => Db?.K12 ?? 1;

        double IConsumerControlDevice.K24 => Db?.K24 ?? 1;

        /// <inheritdoc />
        public bool HasBatteries => IsBatterySupply;

        /// <inheritdoc />
        [UgoProperty]
        [PropertyOrder(105)]
        [TypeConverter(typeof(DbIdConverter<DbOpsStorageBattery>))]
        [DynamicPropertyFilter(typeof(OpsDeviceHasBattery))]
        [Property(Text = ObjectLibOpsLocalizationDictionary.BatteryTitle,
            Category = ObjectLibOpsLocalizationDictionary.BatteryCompartment,
            EditorType = typeof(DbIdEditorT<DbOpsStorageBattery>),
            HasResetMenuItem = true)]
        public int BatteryDbId { get; set; }

        /// <inheritdoc/>
        public DbOpsStorageBattery Battery => ((IItemObject)Net.DatabaseObjects.GetDataObject(typeof(DbOpsStorageBattery), BatteryDbId))?.Object as DbOpsStorageBattery;

        /// <inheritdoc />
        [PropertyOrder(106)]
        [DynamicPropertyFilter(typeof(OpsDeviceHasBattery))]
        [Property(Text = ObjectLibOpsLocalizationDictionary.BatteryCount,
            Category = ObjectLibOpsLocalizationDictionary.BatteryCompartment, EditorType = typeof(DbIdEditorT<DbOpsStorageBattery>),HasResetMenuItem = true)]
        public int BatteryCount => Db.BatteryCount;
        /// <summary>
        /// The explicit IBusDevice.Db exposes the base class's Db, which the public typed Db hides.
        /// </summary>
        IDbObject IBusDevice.Db => base.Db;
    }
}
