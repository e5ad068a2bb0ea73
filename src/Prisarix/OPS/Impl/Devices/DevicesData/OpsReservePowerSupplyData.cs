/*
 * Models a reserve power supply device. It works out battery capacity from a linked
 * storage-battery record and the chosen connection scheme, then adds the capacities of external
 * supplies attached to its ports. It scales that total by an assurance factor and derives the
 * required standby and alarm capacity from the entered currents and hours. Several getters prefer
 * values from the bound database record over locally stored fields when read-only flags are set,
 * and some of them dereference Db directly, so they expect a record to be bound. Connection checks
 * walk the slave devices of the slot sockets, so a supply that already sits below this one, or
 * this one itself, is refused.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.Localization;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Enums;
using static Prisarix.OPS.Impl.Devices.DevicesData.PropertyReadOnly.PropertyReadOnly;
using static Prisarix.OPS.Impl.PropertyVisible.PropertyVisible;
using Prisarix.OPS.Interfaces;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.OPS.Localization;
using Prisarix.OPS.OpsImages;
using Prisarix.OPS.Static;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Kit.Editors;
using Prisarix.Kit.Reflection;
using Prisarix.SCS;
using Prisarix.Utils;
using Prisarix.OPS.Impl.Devices.DevicesData.PropertyReadOnly;
using Prisarix.OPS.Impl.PropertyVisible;

namespace Prisarix.OPS.Impl.Devices.DevicesData
{
  /// <summary>
  /// Резервный источник питания
  /// </summary>
  [DbMapType(typeof(DbOpsReservePowerSupply))]
  [UgoType(5058, Text = ObjectLibOpsLocalizationDictionary.ObjectLibOps00186, Version = Version)]
  public sealed class OpsReservePowerSupplyData : OpsSynchronizedDeviceData, 
    IOpsReservePowerSupply,
    IMasterDeviceNumberProvider,
    ISynchronizedDevice,
    BrineRiaReadOnlyCurrentCapacityProvider,
    BrineRiaReadOnlyBatteryCountProvider,
    IBatteryCompartment,
    IOpsSlotSocketMarkableDevice
  {
      /// <summary>
      /// The record typed as IOpsDevice declares it; the Db of this class hides the inherited ones, so the
      /// interface member is implemented explicitly.
      /// </summary>
      global::Prisarix.OPS.Db.DbTables.BaseItems.DbOpsDevice global::Prisarix.OPS.Interfaces.OpsDeviceShells.IOpsDevice.Db => Db as global::Prisarix.OPS.Db.DbTables.BaseItems.DbOpsDevice;

    /// <summary>
    /// Locally entered capacity; CurrentCapacity returns it only when no battery record drives the
    /// value and the capacity is not read-only, or when the connection type falls outside the
    /// handled cases.
    /// </summary>
    private double _currentCapacity;
    /// <summary>
    /// Starts at 1 so that dividing by AssuranceFactor changes nothing by default.
    /// </summary>
    private double _assuranceFactor = 1;
    private string _slotSocketsMask;
    /// <summary>
    /// Hours in alarm mode, multiplied by Ialarm in CapacityAlarm.
    /// </summary>
    [PropertyOrder(305)]
    [UgoProperty]
    [Prisarix.Reflection.PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.ObjectLibOps00408,
      Category = ObjectLibOpsLocalizationDictionary.ZzCatObjectLibOpsVisual00046)]
    public double WorkingHoursAlarm { get; set; } = 1;
    /// <summary>
    /// Standby hours feeding CapacityStandBy; for example, 24 with IstandBy 150 gives 24 * 150 /
    /// 1000 = 3.6.
    /// </summary>
    [PropertyOrder(304)]
    [UgoProperty]
    [Prisarix.Reflection.PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.ObjectLibOps00409,
      Category = ObjectLibOpsLocalizationDictionary.ZzCatObjectLibOpsVisual00046)]
    public double WorkingHoursStandBy { get; set; } = 24;
    /// <summary>
    /// Supplied as the Version argument of the UgoType attribute on the class.
    /// </summary>
    public const int Version = 7;
    public OpsReservePowerSupplyData(IAcadNet net) : base(net)
    {
    }

    /// <summary>
    /// Narrows the inherited DbRef to this device's table type; it yields null when DbRef holds
    /// another type.
    /// </summary>
    public new DbOpsReservePowerSupply Db => DbRef as DbOpsReservePowerSupply;

    public override object SelectUgoOpsDeviceData()
    {
      // The symbol name is resolved from the OpsReservePowerSupply type rather than from this data
      // class.
      return GetUgoName(typeof(OpsReservePowerSupply));
    }

    protected override IDbObject EmptyDbRef()
    {
      // Returns the table's EmptyObjRef as this device's fallback reference.
      return DbOpsReservePowerSupply.EmptyObjRef;
    }
    
    /// <summary>
    /// Both currents fall back to 0 when no record is bound.
    /// </summary>
    public double MaxDutyCurrent => Db?.MaxDutyCurrent ?? 0;
    public double MaxFireCurrent => Db?.MaxFireCurrent ?? 0;
    

    public string ControlDevice
    {
      get
      {
        // Finds the node that holds this device's master slot; if that node is not a control
        // device, the literal "X" is returned instead of a number.
        if (!(GetNodeOfMasterSlot(this) is IOpsControlDevice node))
          return "X";
        return node.ControlDeviceNumber;
      }
    }

    /// <summary>
    /// номер контроллера
    /// </summary>
    [UgoProperty]
    [Prisarix.Reflection.PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.ObjectLibOps00403,
      Category = PlatformLocalizationDictionary.PlatformCore00005)]
    public string ControlDeviceNumber { get; set; }
    /// <summary>
    /// The BatteryCount setter never stores a value below 1. Outside serialization, the parallel
    /// and serial counts are accepted only up to BatteryCount.
    /// </summary>
    private int _batteryCount = 1;
    private int _parallelConnectionCount = 1;
    private int _serialConnectionCount;

    /// <summary>
    /// Емкость подключенных внешних источников
    /// </summary>
    [Prisarix.Reflection.PropertyAttribute(Name = "ExternalCapacity", Visible = false)]
    public double ExternalCapacity
    {
      get
      {
        // Sums the Capacity of every External-type reserve supply found as a slave owner on any
        // port node; two such supplies of 7 and 12 give 19, and all other slaves are skipped.
        var capacity = 0.0d;

        foreach (var node in PortList)
        foreach (var slave in node.Slaves)
        {
          // When r is also this class, its Capacity adds its own external capacity, so chained
          // external supplies are summed through every level.
          if (slave.SlaveOwner is IOpsReservePowerSupply r && r.Db.DeviceType == DbOpsReservePowerSupplyType.External)
            capacity += r.Capacity;
        }

        return capacity;
      }
    }

    /// <summary>
    /// Емкость с учетом коэффициента запаса
    /// </summary>
    [DynamicPropertyFilter(typeof(ExternalCapacityIsNotZero))]
    [Prisarix.Reflection.PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.ObjectLibOps00192,
      Description = ObjectLibOpsLocalizationDictionary.ObjectLibOps00193, ReadOnly = true,
      Category = ObjectLibOpsLocalizationDictionary.ZzCatObjectLibOpsVisual00046)]
    public double CapacityWithAssuranceFactor => Math.Round(Capacity / AssuranceFactor, 2);

    /// <summary>
    /// CapacityWithAssuranceFactor divides this total by AssuranceFactor and keeps two decimals;
    /// for example, (16 + 4) / 1.25 = 16.00.
    /// </summary>
    public double Capacity => CurrentCapacity + ExternalCapacity;

    [Prisarix.Reflection.PropertyAttribute(Name = "IsReadOnlyCurrentCapacity", Visible = false)]
    public bool IsReadOnlyCurrentCapacity
    {
      get
      {
        // && binds tighter than ||. Capacity is read-only either when a battery id and a non-zero
        // connection type are both set, so it is computed, or when a record is bound whose type is
        // secondary power block or storage, so Db.BatteryCapacity supplies it.
        return BatteryDbId != 0 && BatteryConnectType != 0
               || DbId != 0 && (Db.DeviceType == DbOpsReservePowerSupplyType.SecondaryPowerBlock ||
                                Db.DeviceType == DbOpsReservePowerSupplyType.Storage);
      }
    }

    /// <summary>
    /// Текущая Емкость с учетом коэффициента запаса
    /// </summary>
    [PropertyOrder(300)]
    [Prisarix.Reflection.PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.ObjectLibOps00191, ReadOnly = true,
      Category = ObjectLibOpsLocalizationDictionary.ZzCatObjectLibOpsVisual00046)]
    [DynamicPropertyReadOnly(typeof(IsReadOnlyCurrentCapacity))]
    public double CurrentCapacityWithAssuranceFactor
    {
      get
      {
        // Rounds to a whole number, unlike CapacityWithAssuranceFactor; for example, 17 / 1.2 =
        // 14.17 reads as 14.
        return Math.Round(CurrentCapacity / AssuranceFactor);
      }
      set
      {
        // The setter multiplies back by the factor, so reading right after writing returns the
        // entered value.
        CurrentCapacity = value * AssuranceFactor;
      }
    }

    /// <summary>
    /// Текущая Емкость
    /// </summary>
      [UgoProperty] public double CurrentCapacity
    {
      get
      {
        // With no battery record, the value is Db.BatteryCapacity when read-only and the entered
        // value otherwise.
        if (Batteries == null)
          return IsReadOnlyCurrentCapacity ? Db.BatteryCapacity : _currentCapacity;

        switch (BatteryConnectType)
        {
          case OpsBatteryConnectType.NotSpecified:
            return IsReadOnlyCurrentCapacity ? Db.BatteryCapacity : _currentCapacity;
          case OpsBatteryConnectType.Parallel:
            // Parallel capacities add: 3 batteries of 7 give 21.
            return BatteryCount * Batteries.Db.Capacity;
          case OpsBatteryConnectType.Serial:
            // Serial connection keeps the capacity of a single battery, whatever the count.
            return Batteries.Db.Capacity;
          case OpsBatteryConnectType.Combination:
            // Multiplies ParallelConnectionCount by one battery's capacity and treats a count of 0
            // like 1; for example, 2 * 12 = 24.
            return ParallelConnectionCount == 0 ? Batteries.Db.Capacity : ParallelConnectionCount * Batteries.Db.Capacity;
        }
        // Reached only for connection-type values not listed above.
        return _currentCapacity;
      }

      set => _currentCapacity = value;
    }

      /// <summary>
      /// Коэффициент запаса
      /// </summary>
      [PropertyOrder(306)]
      [UgoProperty]
      [Prisarix.Reflection.PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.ObjectLibOps00404,
        Category = ObjectLibOpsLocalizationDictionary.ZzCatObjectLibOpsVisual00046)]
      public double AssuranceFactor
      {
        get
        {
          // The getter also lifts a stored value below 1, so every division by AssuranceFactor
          // uses a divisor of at least 1.
          if (_assuranceFactor < 1)
            _assuranceFactor = 1;
          return _assuranceFactor;
        }
        set
        {
          _assuranceFactor = value < 1 ? 1 : value;
        }
      }

      /// <summary>
      /// Необходимая емкость в режиме ДЕЖУРСТВО
      /// </summary>
      [PropertyOrder(302)]
      [Prisarix.Reflection.PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.ObjectLibOps00405,
        Category = ObjectLibOpsLocalizationDictionary.ZzCatObjectLibOpsVisual00046)]
      public double CapacityStandBy
      {
        get
        {
          return Math.Round(WorkingHoursStandBy * IstandBy / 1000, 2);
        }
      }
      /// <summary>
      /// Необходимая емкость в режиме ТРЕВОГА
      /// </summary>
      [PropertyOrder(303)]
      [Prisarix.Reflection.PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.ObjectLibOps00406,
        Category = ObjectLibOpsLocalizationDictionary.ZzCatObjectLibOpsVisual00046)]
      public double CapacityAlarm
      {
        get
        {
          // For example, 1 hour at Ialarm 500 gives 0.5.
          return Math.Round(WorkingHoursAlarm * Ialarm / 1000, 2);
        }
      }

      /// <summary>
      /// Ток потребления в режиме ДЕЖУРСТВО
      /// </summary>
      [PropertyOrder(300)]
      [UgoProperty]
      [Prisarix.Reflection.PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.ObjectLibOps00059,
        ReadOnly = true, Category = ObjectLibOpsLocalizationDictionary.ZzCatObjectLibOpsVisual00046)]
      public double IstandBy { get; set; }

      /// <summary>
      /// Ток потребления в режиме ТРЕВОГА
      /// </summary>
      [PropertyOrder(301)]
      [UgoProperty]
      [Prisarix.Reflection.PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.ObjectLibOps00407,
        ReadOnly = true, Category = ObjectLibOpsLocalizationDictionary.ZzCatObjectLibOpsVisual00046)]
      public double Ialarm { get; set; }

    public bool IsStartNewTrain => true;

    public override bool IsMasterDevice => true;

    public string Category => ObjectLibOpsLocalizationDictionary.ObjectLibOps00410.GetLocalizedString();

    /// <summary>
    /// Delegates to OpsDeviceMethods and uses only the MarkDevice part of its result.
    /// </summary>
    public string MarkControllerDevice => OpsDeviceMethods.MarkControllerDevice(this).MarkDevice;
    public string MarkSlaveTrainNumber => GetSlaveTrainNumber();
    public string MarkSlaveTrainLabel => GetSlaveTrainLabel();

    public string MarkTrainNumber => TrainNumberForMarkingStr;
    public string AddressTrainNumber => DeviceAddressPrp;

    [UgoProperty]
    [PropertyOrder(101)]
    [Prisarix.Reflection.PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.ObjectLibOps00027,
      Category = PlatformLocalizationDictionary.PlatformCore00007)]
    [DynamicPropertyReadOnly(typeof(IsReadOnlyBatteryCount))]
    public int BatteryCount
    {
      get
      {
        // When the record's IsShowBatteryCount flag is set, the count comes from Db and the local
        // field is ignored. The setter still writes the local field, turning 0 or -3 into 1.
        return IsReadOnlyBatteryCount ? Db.BatteryCount : _batteryCount;
      }
      set
      {
        _batteryCount = Math.Max(value, 1);
      }
    }

    [UgoProperty]
    [PropertyOrder(102)]
    [Prisarix.Reflection.PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.ObjectLibOps00216, Name = "BatteryConnectType",
      Category = PlatformLocalizationDictionary.PlatformCore00007)]
    public OpsBatteryConnectType BatteryConnectType { get; set; }

    [UgoProperty]
    [PropertyOrder(103)]
    [DynamicPropertyFilter(typeof(BatteryConnectTypeIsCombination))]
    [Prisarix.Reflection.PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.ObjectLibOps00510,
      Name = "ParallelConnectionCount",
      Category = PlatformLocalizationDictionary.PlatformCore00007)]
    public int ParallelConnectionCount
    {
      get { return _parallelConnectionCount; }
      set
      {
        // During serialization the stored value is taken unchecked. Otherwise a value above
        // BatteryCount is dropped and the previous count stays; for example, 5 with 4 batteries
        // changes nothing.
        if (SerializationInProgress)
        {
          _parallelConnectionCount = value;
          return;
        } 
        if (value <= BatteryCount)
          _parallelConnectionCount = value;
      }
    }

    [UgoProperty]
    [PropertyOrder(104)]
    [DynamicPropertyFilter(typeof(BatteryConnectTypeIsCombination))]
    [Prisarix.Reflection.PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.ObjectLibOps00511,
      Name = "SerialConnectionCount",
      Category = PlatformLocalizationDictionary.PlatformCore00007)]
    public int SerialConnectionCount
    {
      get { return _serialConnectionCount; }
      set
      {
        // Follows the same rule as ParallelConnectionCount, checked against the BatteryCount in
        // effect at the time of the set.
        if (SerializationInProgress)
        {
          _serialConnectionCount = value;
          return;
        }
        if (value <= BatteryCount)
          _serialConnectionCount = value;
      }
    }

    /// <summary>
    /// With 0 here, IsReadOnlyCurrentCapacity depends on the device type alone.
    /// </summary>
    [UgoProperty]
    [PropertyOrder(105)]
    [TypeConverter(typeof(DbIdConverter<DbOpsStorageBattery>))]
    [Prisarix.Reflection.PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.ObjectLibOps00028,
      Category = PlatformLocalizationDictionary.PlatformCore00007, EditorType = typeof(DbIdEditorT<DbOpsStorageBattery>),
      HasResetMenuItem = true)]
    public int BatteryDbId { get; set; }

    [Prisarix.Reflection.PropertyAttribute(Visible = false, Name = "IsReadOnlyBatteryCount")]
    public bool IsReadOnlyBatteryCount => Db.IsShowBatteryCount;

    public bool HasBatteries => true;

    /// <summary>
    /// Looks the id up in the net's database objects on every read, and yields null if the lookup
    /// or the cast fails.
    /// </summary>
    public DbOpsStorageBattery Battery => Net.DatabaseObjects.GetDataObject(typeof(DbOpsStorageBattery), BatteryDbId)
      ?.Object as DbOpsStorageBattery;

    public IOpsStorageBattery Batteries
    {
      get
      {
        // Each read builds a fresh OpsStorageBattery that carries the record's id and the current
        // BatteryCount as SpecCount, so CurrentCapacity's repeated reads create separate
        // instances.
        var battery = Battery;
        return battery == null
          ? null
          : new OpsStorageBattery(Net)
          {
            DbId = battery.DbId,
            SpecCount = BatteryCount
          };
      }
    }

    public override Enum Image => OpsImages.OpsImages.ReservePowerSupply;

    [Prisarix.Reflection.PropertyAttribute(Text = CaeProjectLocalizationDictionary.CaeProject00035,
      Category = PlatformLocalizationDictionary.PlatformCore00005,
      EditorType = typeof(SelectObjectEditor<SlotScocketControllerMaskSelector<OpsReservePowerSupplyData>>))]
    [UgoProperty]
    public string SlotSocketsMask
    {
      get
      {
        // An empty field reads back as a default pattern of two localized parts, each in angle
        // brackets and joined by a dot; the field itself stays empty until it is set.
        return string.IsNullOrEmpty(_slotSocketsMask)
          ? $"<{ObjectLibOpsLocalizationDictionary.ObjectLibOps00023.GetLocalizedString()}>.<{ObjectLibOpsLocalizationDictionary.ObjectLibOps00021.GetLocalizedString()}>"
          : _slotSocketsMask;
      }
      set => _slotSocketsMask = value;
    }

    private bool IsConnected(IOpsReservePowerSupply sup)
    {
      // True when sup appears among the deep slave devices of any slot socket below this device,
      // or when sup is this device.
      return GetChildren<IOpsSlotSocket>().ToList().Select(t => t.GetSlaveDevicesByNumberDeep(true))
               .ToList().Any(slaves => slaves.Contains(sup))
             || sup == this;
    }

    public override bool IsCanConnectWith(IBusDevice device)
    {
      // Devices that are not reserve supplies always pass; a reserve supply is refused when
      // IsConnected finds it.
      return !(device is IOpsReservePowerSupply sup) || !IsConnected(sup);
    }

    /// <summary>
    /// Uses the entered ControlDeviceNumber, not the value that ControlDevice derives from the
    /// master slot.
    /// </summary>
    public string MasterDeviceNumber => ControlDeviceNumber;
    /// <summary>
    /// The bus interface sees the base record rather than the narrowed table type.
    /// </summary>
    IDbObject IBusDevice.Db => base.Db;
  }
}
