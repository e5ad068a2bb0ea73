/*
 * Models a reserve power supply device. It reads its current limits and battery data from its
 * database record and works out battery capacity from the chosen storage battery and connection
 * type. To that it adds the capacity of external supplies found as slaves on its ports. Standby
 * and alarm capacities come from working hours multiplied by currents, and the hover tooltip is
 * built from these values. Capacity flows CurrentCapacity → Capacity →
 * CapacityWithAssuranceFactor, and the assurance factor never drops below 1. Connection checks
 * keep a supply from linking to itself or to a supply already reachable through its slot sockets.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Common.Extensions;
using Prisarix.Common.Nets;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.Module.MarkableService;
using Prisarix.Data;
using Prisarix.Electrica;
using Prisarix.Extensions;
using Prisarix.Kit;
using Prisarix.Kit.Editors;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Static;
using Prisarix.SCS;
using Prisarix.Utils;
using System;
using System.ComponentModel;
using System.Linq;
using Prisarix.Data.UI;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Enums;
using static Prisarix.OPS.Impl.Devices.DevicesData.PropertyReadOnly.PropertyReadOnly;
using Prisarix.OPS.Impl.Devices.DevicesData;
using static Prisarix.OPS.Impl.PropertyVisible.PropertyVisible;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.OPS.Impl.Devices.DevicesData.PropertyReadOnly;
using Prisarix.OPS.Impl.PropertyVisible;
using Prisarix.OPS.Interfaces;

namespace Prisarix.OPS.Impl.Devices
{
    /// <summary>
    /// Резервный Источник Питания
    /// </summary>
    [MainImplementedInterface(typeof (IOpsReservePowerSupply))]
    [DbMapType(typeof (DbOpsReservePowerSupply))]
    [UgoTypeAttribute((int) OpsDeviceType.OpsReservePowerSupply,
                      Version = OpsReservePowerSupply.Version,
                      Text = ObjectLibOpsLocalizationDictionary.ResPowerSupply3300)]
    public sealed class OpsReservePowerSupply : OpsSynchronizedDevice,
                                                IOpsReservePowerSupply,
                                                IMasterDeviceNumberProvider,
                                                BrineRiaReadOnlyBatteryCountProvider,
                                                BrineRiaReadOnlyCurrentCapacityProvider,
                                                IBatteryCompartment,
                                                IOpsSlotSocketMarkableDevice
    {
        /// <summary>
        /// Версия чертежа объекта для обратной совместимости
        /// </summary>
        public const int Version = 24;
        /// <summary>
        /// Capacity typed in by the user. CurrentCapacity returns it only when the read-only rule
        /// does not apply and no battery is selected or the connection type is NotSpecified, or
        /// when the connection type is unrecognised.
        /// </summary>
        double _currentCapacity;
        /// <summary>
        /// Starts at 1, the lowest value AssuranceFactor allows, so by default dividing by it
        /// leaves capacity unchanged.
        /// </summary>
        private double _assuranceFactor = 1;

        #region Обратная совместимость

        /// <summary>
        /// Hours of alarm operation, multiplied by Ialarm in CapacityAlarm. It defaults to 1.
        /// </summary>
        [PropertyOrderAttribute(305)]
        [UgoProperty]
        [Property(Text = ObjectLibOpsLocalizationDictionary.WorkingHoursAlarm,
            Category = ObjectLibOpsLocalizationDictionary.CategoryMaintenance)]
        public double WorkingHoursAlarm { get; set; } = 1;

        /// <summary>
        /// Hours of standby operation, multiplied by IstandBy in CapacityStandBy. It defaults to
        /// 24.
        /// </summary>
        [PropertyOrderAttribute(304)]
        [UgoProperty]
        [Property(Text = ObjectLibOpsLocalizationDictionary.WorkingHoursStandBy,
            Category = ObjectLibOpsLocalizationDictionary.CategoryMaintenance)]
        public double WorkingHoursStandBy { get; set; } = 24;

        #endregion

        /// <summary>
        /// Passes the net straight to the base device. All state starts from the field and property
        /// defaults.
        /// </summary>
        public OpsReservePowerSupply([NotNull] IAcadNet net) : base(net)
        {
        }

        /// <summary>
        /// Свойства объекта из базы данных
        /// </summary>
        public DbOpsReservePowerSupply Db => DbRef as DbOpsReservePowerSupply;

        /// <summary>
        /// Метод возвращает пустую ссылку в базу данных 
        /// </summary>
        /// <returns>Пустая ссылка в базу данных</returns>
        protected override IDbObject EmptyDbRef() => DbOpsReservePowerSupply.EmptyObjRef;

        /// <summary>
        /// Метод возвращает подсказку при наведении курсора
        /// </summary>
        /// <returns>Подсказка</returns>
        protected override string GetTooltipString()
        {
            var sb = new System.Text.StringBuilder() ;
            // The first tooltip line is the device label, followed by the channel lines appended
            // by the base class.
            sb.Append($"{Label}\n");

            AppendCanalTooltip(sb);

            // Adds the name from the database record through a localized format string.
            sb.AppendLine(string.Format(ObjectLibOpsLocalizationDictionary.RsisName.GetLocalizedString(),
                                          Db.DbName));
            var masterStr = GetMasterStr();
            // The supplying-equipment line appears only when GetMasterStr yields a non-empty
            // string.
            if (!string.IsNullOrEmpty(masterStr))
                sb.AppendLine(string.Format(ObjectLibOpsLocalizationDictionary.SupplyingEquipment.GetLocalizedString(),
                                              masterStr));

            sb.AppendLine(string.Format(WireCommonLocalizationDictionary.MountingHeight.GetLocalizedString(),
                DoubleParser.ToString(MountingHeightMm, null)));

            // The total capacity line, own plus external, is added only when a database record is
            // present.
            if (Db != null)
                sb.AppendLine(string.Format(ObjectLibOpsLocalizationDictionary.Capacity.GetLocalizedString(),
                                              DoubleParser.ToString(Capacity, null)));

            // Shows computed capacities first, then the raw currents they are derived from, each
            // formatted through DoubleParser.
            sb.AppendLine(string.Format(ObjectLibOpsLocalizationDictionary.IstandBy.GetLocalizedString(),
                                          DoubleParser.ToString(CapacityStandBy, null)));
            sb.AppendLine(string.Format(ObjectLibOpsLocalizationDictionary.Ialarm.GetLocalizedString(),
                                          DoubleParser.ToString(CapacityAlarm, null)));
            sb.AppendLine(string.Format(ObjectLibOpsLocalizationDictionary.IstandbyAdd.GetLocalizedString(),
                DoubleParser.ToString(IstandBy, null)));
            sb.AppendLine(string.Format(ObjectLibOpsLocalizationDictionary.Ialarm_.GetLocalizedString(),
                DoubleParser.ToString(Ialarm, null)));

            return sb.ToString();
        }

        #region Интерфейс IOpsReservePowerSupply

        /// <summary>
        /// Both limits read from the database record and fall back to 0 when there is none.
        /// </summary>
        public double MaxDutyCurrent => Db?.MaxDutyCurrent ?? 0;

        public double MaxFireCurrent => Db?.MaxFireCurrent ?? 0;

        public string ControlDevice
        {
            get
            {
                // Looks up the node of the master slot. If it is not a control device the result
                // is the placeholder "X", otherwise its number.
                var ospDev = GetNodeOfMasterSlot(this) as IOpsControlDevice;
                return ospDev == null ? "X" : ospDev.ControlDeviceNumber;
            }
        }

        /// <summary>
        /// Plain stored value, unrelated to the computed ControlDevice. MasterDeviceNumber returns
        /// this value.
        /// </summary>
        [UgoProperty]
        [Property(Text = ObjectLibOpsLocalizationDictionary.ControlDeviceNumber,
            Category =PlatformLocalizationDictionary.CategoryDevice)]
        public string ControlDeviceNumber { get; set; }

        [Property(Name = "ExternalCapacity", Visible = false)]
        public double ExternalCapacity
        {
            get
            {
                // Sums the Capacity of every slave owner on every port that is a reserve power
                // supply of type External; all other slaves are skipped. Because each Capacity
                // includes that device's own ExternalCapacity, chained external supplies add up.
                // Example: externals of 7 and 17 on the ports give 24.
                double capassity = 0;

                foreach (var p in PortList)
                {
                    foreach (var o in p.Slaves)
                    {
                        var dev = o.SlaveOwner as IOpsReservePowerSupply;

                        if (dev == null || dev.Db.DeviceType != DbOpsReservePowerSupplyType.External)
                            continue;

                        capassity += dev.Capacity;
                    }
                }
                return capassity;
            }
        }

        /// <summary>
        /// Total capacity divided by the assurance factor, kept to two decimals. Example: Capacity
        /// 24 and factor 1.25 give 19.2.
        /// </summary>
        [DynamicPropertyFilter(typeof (ExternalCapacityIsNotZero))]
        [Property(Text = ObjectLibOpsLocalizationDictionary.AssuranceFactorCapacity,
            Description = ObjectLibOpsLocalizationDictionary.AssuranceFactorCapacityDescription,
            Category = ObjectLibOpsLocalizationDictionary.CategoryMaintenance,
            ReadOnly = true)]
        public double CapacityWithAssuranceFactor => System.Math.Round(Capacity / AssuranceFactor, 2);
        
        /// <summary>
        /// Own battery capacity plus the capacity of all attached external supplies.
        /// </summary>
        public double Capacity => CurrentCapacity + ExternalCapacity;

        /// <summary>
        /// Capacity is fixed when a battery is selected with a specified connection type, or when
        /// the record describes a Charger or UPS. In either case the typed-in value is not used.
        /// </summary>
        [Property(Name = "IsReadOnlyCurrentCapacity", Visible = false)]
        public bool IsReadOnlyCurrentCapacity
            =>
                (BatteryDbId != 0 && BatteryConnectType != OpsBatteryConnectType.NotSpecified) ||
                (DbId != 0 &&
                 (Db.DeviceType == DbOpsReservePowerSupplyType.Charger || Db.DeviceType == DbOpsReservePowerSupplyType.UPS));


        [PropertyOrderAttribute(300)]
        [Property(Text = ObjectLibOpsLocalizationDictionary.CurrentCapacity,
            Category = ObjectLibOpsLocalizationDictionary.CategoryMaintenance,
            ReadOnly = true)]
        [DynamicPropertyReadOnly(typeof (IsReadOnlyCurrentCapacity))]
        public double CurrentCapacityWithAssuranceFactor
        {
            // Rounded to a whole number, unlike CapacityWithAssuranceFactor, which keeps two
            // decimals. The setter multiplies the value back by the factor.
            get => System.Math.Round(CurrentCapacity / AssuranceFactor);
            // Example: CurrentCapacity 17 with factor 1.2 reads as 14.17, rounded to 14. Writing
            // 14 back stores 16.8, so a read followed by a write can change the stored value.
            set => CurrentCapacity = value * AssuranceFactor;
        }

        [UgoProperty]
        public double CurrentCapacity
        {
            get
            {
                // With no battery selected, the record's BatteryCapacity is used when capacity is
                // read-only; otherwise the typed-in value is used.
                if (Batteries == null)
                    return IsReadOnlyCurrentCapacity ? Db.BatteryCapacity : _currentCapacity;

                switch (BatteryConnectType)
                {
                    case OpsBatteryConnectType.NotSpecified:
                        return IsReadOnlyCurrentCapacity ? Db.BatteryCapacity : _currentCapacity;
                    case OpsBatteryConnectType.Serial:
                        // In series only the voltage grows, so the result is the capacity of a
                        // single battery, whatever the count.
                        return Batteries.Db.Capacity;
                    case OpsBatteryConnectType.Parallel:
                        // In parallel the battery capacity is multiplied by the count. Example: 2
                        // batteries of 7 give 14.
                        return BatteryCount * Batteries.Db.Capacity;
                    // Only the parallel count matters here, and SerialConnectionCount is not used.
                    // A parallel count of 0 counts as one branch. Example: 3 parallel branches of
                    // 7 give 21.
                    case OpsBatteryConnectType.Combination:
                        return ParallelConnectionCount == 0 ? Batteries.Db.Capacity : ParallelConnectionCount * Batteries.Db.Capacity;
                    default:
                        // Falls back to the stored value for any connection type not listed above.
                        return _currentCapacity;
                }
            }
            // Always stores the value, but the getter ignores it whenever a battery-based case
            // applies.
            set => _currentCapacity = value;
        }
        
        [PropertyOrderAttribute(306)]
        [UgoProperty]
        [Property(Text = ObjectLibOpsLocalizationDictionary.AssuranceFactor,
            Category = ObjectLibOpsLocalizationDictionary.CategoryMaintenance
            )]
        public double AssuranceFactor
        {
            get
            {
                // The getter also writes 1 back if the field holds less than 1, so both reads and
                // writes keep the factor at 1 or more. Zero and negative values become 1.
                if (_assuranceFactor < 1)
                    _assuranceFactor = 1;

                return _assuranceFactor;
            }
            set
            {
                // Example: setting 0.5 stores 1, and setting 1.3 stores 1.3.
                _assuranceFactor = value < 1 ? 1 : value;
            }
        }
        
        [PropertyOrderAttribute(302)]
        [Property(Text = ObjectLibOpsLocalizationDictionary.CapacityStandBy,
            Category = ObjectLibOpsLocalizationDictionary.CategoryMaintenance)]
        public double CapacityStandBy => System.Math.Round(WorkingHoursStandBy * IstandBy / 1000.0, 2);

        [PropertyOrderAttribute(303)]
        [Property(Text = ObjectLibOpsLocalizationDictionary.CapacityAlarmStandBy,
            Category = ObjectLibOpsLocalizationDictionary.CategoryMaintenance)]
        public double CapacityAlarm => System.Math.Round(WorkingHoursAlarm * Ialarm / 1000.0, 2);

        [PropertyOrderAttribute(300)]
        [UgoProperty]
        [Property(Text = ObjectLibOpsLocalizationDictionary.Istandby,
            Category = ObjectLibOpsLocalizationDictionary.CategoryMaintenance,
            ReadOnly = true)]
        public double IstandBy { get; set; }

        [PropertyOrderAttribute(301)]
        [UgoProperty]
        [Property(Text = ObjectLibOpsLocalizationDictionary.IalarmCurrent,
            Category = ObjectLibOpsLocalizationDictionary.CategoryMaintenance,
            ReadOnly = true)]
        public double Ialarm { get; set; }

        /// <summary>
        /// Не нужен для РИП
        /// </summary>
        public bool IsStartNewTrain => true;

        /// <summary>
        /// ПУ
        /// </summary>
        public override bool IsDictate => true;

        /// <summary>
        /// Является мастером
        /// </summary>
        public override bool IsMasterDevice => true;

        #endregion
        
        /// <summary>
        /// Localized at each read, so the current UI language is used.
        /// </summary>
        public override string Category
            => ObjectLibOpsLocalizationDictionary.CategoryPowerSupply.GetLocalizedString();

        /// <summary>
        /// The marking strings delegate to shared device helpers and base-class members and hold no
        /// state of their own.
        /// </summary>
        public string MarkControllerDevice
            => OpsDeviceMethods.MarkControllerDevice(this).MarkDevice;

        public string MarkSlaveTrainNumber
            => GetSlaveTrainNumber();

        public string MarkSlaveTrainLabel
            => GetSlaveTrainLabel();

        public string MarkTrainNumber
            => TrainNumberForMarkingStr;

        public string AddressTrainNumber
            => DeviceAddressPrp;

        private string _slotSocketsMask;
                [UgoProperty]
        [Property(Text = CaeProjectLocalizationDictionary.MaskSlotSocket,
            Category = PlatformLocalizationDictionary.CategoryDevice,
            EditorType = typeof(SelectObjectEditor<SlotScocketControllerMaskSelector<OpsReservePowerSupply>>))]
        public string SlotSocketsMask
        {
            // An empty or null mask returns a default built from the localized controller and slot
            // words, in the form "<controller>.<slot>". Setting an empty string therefore brings
            // that default back.
            get { return string.IsNullOrEmpty(_slotSocketsMask) ? $"<{ObjectLibOpsLocalizationDictionary.Controller.GetLocalizedString()}>.<{ObjectLibOpsLocalizationDictionary.Slot.GetLocalizedString()}>" : _slotSocketsMask; }
            set { _slotSocketsMask = value; }
        }

        [UgoProperty]
        [PropertyOrderAttribute(101)]
        [Property(Text = ObjectLibOpsLocalizationDictionary.PvkCountBoards, Category = PlatformLocalizationDictionary.CategoryType)]
        [DynamicPropertyReadOnly(typeof(IsReadOnlyBatteryCount))]
        public int BatteryCount
        {
            // When the record sets IsShowBatteryCount, the count comes from the record and the
            // stored value is ignored. The setter clamps to at least 1, so 0 or negative values
            // become 1.
            get => IsReadOnlyBatteryCount ? Db.BatteryCount : _batteryCount;
            set => _batteryCount = Math.Max(value, 1);
        }

        [UgoProperty]
        [PropertyOrderAttribute(102)]
        [Property(Name = "BatteryConnectType",
            Text =ObjectLibOpsLocalizationDictionary.BatteryConnectType, Category = PlatformLocalizationDictionary.CategoryType)]
        public OpsBatteryConnectType BatteryConnectType { get; set; }

        [UgoProperty]
        [PropertyOrder(103)]
        [DynamicPropertyFilter(typeof(BatteryConnectTypeIsCombination))]
        [Property(Name = "ParallelConnectionCount",
            Text = ObjectLibOpsLocalizationDictionary.ParallelConnectionCount, Category = PlatformLocalizationDictionary.CategoryType)]
        public int ParallelConnectionCount
        {
            get { return _parallelConnectionCount; }
            set
            {
                // During deserialization any value is accepted, because BatteryCount may not be
                // restored yet.
                if (SerializationInProgress)
                {
                    _parallelConnectionCount = value;
                }
                else
                {
                    // Outside deserialization, values above BatteryCount are silently dropped and
                    // the old value stays. Example: with BatteryCount 4, setting 6 changes
                    // nothing, so set BatteryCount first.
                    if (value <= BatteryCount)
                        _parallelConnectionCount = value;
                }
            }
        }

        [UgoProperty]
        [PropertyOrder(104)]
        [DynamicPropertyFilter(typeof(BatteryConnectTypeIsCombination))]
        [Property(Name = "SerialConnectionCount",
            Text = ObjectLibOpsLocalizationDictionary.SerialConnectionCount, Category = PlatformLocalizationDictionary.CategoryType)]
        public int SerialConnectionCount
        {
            get { return _serialConnectionCount; }
            set
            {
                // Uses the same rule as ParallelConnectionCount: any value is accepted while
                // deserializing, otherwise it is limited to BatteryCount.
                if (SerializationInProgress)
                {
                    _serialConnectionCount = value;
                }
                else
                {
                    if (value <= BatteryCount)
                        _serialConnectionCount = value;
                }
            }
        }

        [UgoProperty]
        [PropertyOrder(105)]
        [TypeConverter(typeof(DbIdConverter<DbOpsStorageBattery>))]
        [Property(Text = ObjectLibOpsLocalizationDictionary.Battery,
            Category = PlatformLocalizationDictionary.CategoryType,
            EditorType = typeof(DbIdEditorT<DbOpsStorageBattery>), HasResetMenuItem = true)]
        public int BatteryDbId { get; set; }


        [Property(Visible = false, Name = "IsReadOnlyBatteryCount")]
        public bool IsReadOnlyBatteryCount => Db.IsShowBatteryCount;

        /// <summary>
        /// Defaults are one battery, one parallel branch and zero serial connections.
        /// </summary>
        private int _batteryCount = 1;
        private int _parallelConnectionCount = 1;
        private int _serialConnectionCount;

        /// <summary>
        /// Имеет батареи
        /// </summary>
        public bool HasBatteries => true;

        public DbOpsStorageBattery Battery
            => Net.DatabaseObjects.GetDataObject(typeof(DbOpsStorageBattery), BatteryDbId)?.Object as DbOpsStorageBattery;

        public IOpsStorageBattery Batteries
        {
            get
            {
                var res = Battery;
                // Builds a new battery object on every read, carrying the selected id and the
                // current BatteryCount. Changes made to the returned object are therefore not
                // kept.
                return res == null ? null : new OpsStorageBattery(Net) { DbId = res.DbId, SpecCount = BatteryCount };
            }
        }

        public override Enum Image
            => OpsImages.OpsImages.LibShellReservePowerSupply;

        bool IsConnected(IOpsReservePowerSupply sup)
            => GetChildren<IOpsSlotSocket>().ToList().Select(t => t.GetSlaveDevicesByNumberDeep(true)).ToList().Any(slaves => slaves.Contains(sup)) || this==sup;
                
        public override bool IsCanConnectWith(IBusDevice device)
        {
            var sup = device as IOpsReservePowerSupply;
            // Devices that are not reserve power supplies are always accepted. A supply is refused
            // when it is this device or already hangs below it.
            return sup == null || !IsConnected(sup);
        }

        /// <summary>
        /// Returns the stored ControlDeviceNumber, not the computed ControlDevice.
        /// </summary>
        public string MasterDeviceNumber => ControlDeviceNumber;
        string IOpsDevice.ObjectLabel
        {
            // Explicit interface member that forwards reads and writes to the base label.
            get => base.ObjectLabel;
            set => base.ObjectLabel = value;
        }

        /// <summary>
        /// Exposes the untyped base record for bus devices, while the public Db casts it to the
        /// reserve supply record.
        /// </summary>
        IDbObject IBusDevice.Db => base.Db;
    }
}
