/*
 * Models the OPS controller device. It is a synchronized device that always reports itself as a
 * master device and uses its own control device number as the master number. It also serves as a
 * single-slot SCS panel and as a PoE consumer. Currents, battery flags, block names and PoE data
 * are read from the mapped DbOpsController record. Some of these fall back to defaults when no
 * record is attached, while those using `Db!` assume one. The values users edit are plain
 * UgoProperty-marked properties stored on the device itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE.Localization;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Kit.Editors;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Impl.PropertyVisible;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Impl.Devices.DevicesData;
using Prisarix.OPS.Impl.Devices.StructureSync;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio.Tree;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Links;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel.PropertyVisible;

namespace Prisarix.OPS.Impl.Devices;

[MainImplementedInterface(typeof(IOpsController), DeviceCreateType.Device)]
[DbMapType(typeof(DbOpsController))]
[UgoType(5022, Version = Version, Text = ObjectLibOpsLocalizationDictionary.Control_device)]
public sealed class OpsController : OpsSynchronizedDevice, IOpsController, IMasterDeviceNumberProvider, IScsPanel, IOpsPoeSupportDevice, IOpsSlotSocketMarkableDevice
{
    /// <summary>
    /// Supplies the Version named in the UgoType attribute above.
    /// </summary>
    public const int Version = 27;

    /// <summary>
    /// Hides the base Db with a typed view; this is null when the base record is absent or is not a
    /// DbOpsController.
    /// </summary>
    public new DbOpsController? Db => DbRef as DbOpsController;

    public OpsController([NotNull] IAcadNet net)
        : base(net)
    {
    }

    protected override IDbObject EmptyDbRef() => DbOpsController.EmptyObjRef;

    [UgoProperty]
    [PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.ControlDeviceName,   Category = PlatformLocalizationDictionary.MAIN)]
    public string? ControlDeviceNumber { get; set; }

    [UgoProperty(DefValue = true)]
    [PropertyOrder(221)]
    [PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.IsFireProtectSystem,   Category = PlatformLocalizationDictionary.ADDITIONAL)]
    public bool IsFireProtectSystem { get; set; } = true;

    /// <summary>
    /// Falls back to 0 when no controller record is attached.
    /// </summary>
    public double Idevice => Db == null ? 0 : Db.SupplyDutyCurrentOfAnnunciator;

    /// <summary>
    /// Only the TransmitionDevice controller type does not start a new train; every other type
    /// does. This getter requires an attached record.
    /// </summary>
    public bool IsStartNewTrain
    {
        get
        {
            if (Db!.DbControllerType == OpsControllerTypeEnum.TransmitionDevice) return false;
            else return true;
        }
    }

    private int _panelIndex;

    public override bool IsDictate => true;

    public override bool IsMasterDevice => true;

    public override Enum Image => OpsImages.OpsImages.OpsControlDevice;

    /// <summary>
    /// Resolves the node in the master slot; if that node is not an IOpsControlDevice, the getter
    /// returns "X" instead of a number.
    /// </summary>
    public string ControlDevice
    {
        get
        {
            if (GetNodeOfMasterSlot(this) is not IOpsControlDevice controlDevice)
                return "X";

            return controlDevice.ControlDeviceNumber;
        }
    }

    public string TrainNumberForMarkingStrMarking => TrainNumberForMarkingStr;
        
    public override string Category => ObjectLibOpsLocalizationDictionary.Control_device.GetLocalizedString();

    public override bool IsCanAddToObj => !this.IsObjectSynchronizing();

    public override bool IsCanReplaceObj => true;

    /// <summary>
    /// Returns this device's own ControlDeviceNumber, consistent with IsMasterDevice being true.
    /// </summary>
    public string? MasterDeviceNumber => ControlDeviceNumber;
        
    //SlotSocketMarkableObject
    #region

    private string _slotSocketsMask;

    [UgoProperty]
    [PropertyAttribute(Text = CaeProjectLocalizationDictionary.SlotSocketsMask, Category = PlatformLocalizationDictionary.MAIN, EditorType = typeof(SelectObjectEditor<SlotScocketControllerMaskSelector<OpsController>>))]
    public string SlotSocketsMask
    {
        get
        {
            // A null or empty stored mask yields a pattern built from localized strings, "<control
            // device name>.<slot socket number>". Setting the mask to null or empty therefore
            // restores this default.
            if (string.IsNullOrEmpty(_slotSocketsMask))
                return $"<{ObjectLibOpsLocalizationDictionary.ControlDeviceName.GetLocalizedString()}>.<{ObjectLibOpsLocalizationDictionary.SlotSocketNumber.GetLocalizedString()}>";

            return _slotSocketsMask;
        }
        set => _slotSocketsMask = value;
    }

    [UgoProperty]
    [PropertyOrder(299)]
    [PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.CurrentCalculationMode,   Category = ObjectLibOpsLocalizationDictionary.CurrentConsumption)]
    public CurrentCalcMode CurrentCalcMode { get; set; }

    [UgoProperty]
    [PropertyOrder(300)]
    [PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Istandby,   Category = ObjectLibOpsLocalizationDictionary.CurrentConsumption, ReadOnly = true)]
    public double IstandBy { get; set; }

    [UgoProperty]
    [PropertyOrder(301)]
    [PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.MaxOutputCurrentAnnunciator, Category = ObjectLibOpsLocalizationDictionary.CurrentConsumption, ReadOnly = true)]
    public double Ialarm { get; set; }

    /// <summary>
    /// K12 and K24 both default to 1 when no record is attached.
    /// </summary>
    double IConsumerControlDevice.K12 => Db?.K12 ?? 1;

    double IConsumerControlDevice.K24 => Db?.K24 ?? 1;

    public double MaxDutyCurrentOfAnnunciator => Db?.MaxDutyCurrentOfAnnunciator ?? 0;

    public double MaxFireCurrentOfAnnunciator => Db?.MaxFireCurrentOfAnnunciator ?? 0;

    /// <summary>
    /// Treated as train-supplied when no record is attached, unlike the battery flag below, which
    /// defaults to false.
    /// </summary>
    public bool IsTrainSupply => Db == null || Db.TrainSupply;

    public bool IsBatterySupply => Db?.IsBatterySupply ?? false;

    /// <summary>
    /// Mirrors IsBatterySupply, so the battery editors filtered by OpsDeviceHasBattery track the
    /// record's battery-supply flag.
    /// </summary>
    public bool HasBatteries => IsBatterySupply;

    [UgoProperty]
    [PropertyOrder(105)]
    [PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Battery,   Category = ObjectLibOpsLocalizationDictionary.IntegratedManufacturer, EditorType = typeof(DbIdEditorT<DbOpsStorageBattery>), HasResetMenuItem = true)]
    [TypeConverter(typeof(DbIdConverter<DbOpsStorageBattery>))]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.OpsDeviceHasBattery))]
    public int BatteryDbId { get; set; }
        
    /// <summary>
    /// Looks BatteryDbId up in the project's database objects. The result is null when no item is
    /// found or when the item's object is not a DbOpsStorageBattery.
    /// </summary>
    public DbOpsStorageBattery? Battery => ((IItemObject)Net.DatabaseObjects.GetDataObject(typeof(DbOpsStorageBattery), BatteryDbId))?.Object as DbOpsStorageBattery;

    /// <summary>
    /// The count is not stored on the device; it is read from the record on each access and
    /// requires one.
    /// </summary>
    [PropertyOrder(106)]
    [PropertyAttribute(Text = ObjectLibOpsLocalizationDictionary.Quantity_battery,   Category = ObjectLibOpsLocalizationDictionary.IntegratedManufacturer, EditorType = typeof(DbIdEditorT<DbOpsStorageBattery>), HasResetMenuItem = true)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.OpsDeviceHasBattery))]
    public int BatteryCount => Db!.BatteryCount;

    /// <summary>
    /// Forwards to PanelIndex, whose setter stores the value into _panelIndex unchecked.
    /// </summary>
    public int PanelIndexPrp
    {
        get => PanelIndex;
        set => PanelIndex = value;
    }

    [UgoProperty]
    public int PanelIndex
    {
        get => _panelIndex;
        set
        {
            _panelIndex = value;
        }
    }

    /// <summary>
    /// Shares storage with Label, so renaming the panel also renames the device label.
    /// </summary>
    public string PanelMarking
    {
        get => Label;
        set => Label = value;
    }

    public bool IsDoMarkingPrp
    {
        get => IsDoMarking;
        set => IsDoMarking = value;
    }

    public bool IsMarkablePanel => false;

    public bool IsPanelIndex => true;
    
    #endregion

    public DbContactTrainProvider? ContactTrainProvider => Db;
    #region IScsPanel

    string? IScsPanel.Name => Db!.Name;


    /// <summary>
    /// The setter discards its value, so this always reflects the record's Description.
    /// </summary>
    public string? DescriptionName
    {
        get => Db!.Description;
        set {}
    }

    /// <summary>
    /// The slot is fixed at 1 and assignments are ignored. With SlotSize 1, SlotEndNumber is 1 + 1
    /// - 1 = 1, so the panel occupies exactly slot 1.
    /// </summary>
    [PropertyOrder(120)]
    [PropertyAttribute(Text = WireCommonLocalizationDictionary.SlotIndex,   Category = PlatformLocalizationDictionary.MAIN)]
    [DynamicPropertyFilter(typeof(ObjectLib.WireCommon.ScsPanel.Panel.PropertyVisible.PropertyVisible.IsScsPanelAreIndex))]
    public int SlotNumber
    {
        get => 1;
        set { }
    }

    public int SlotSize => 1;

    public int SlotEndNumber => SlotNumber + SlotSize - 1;

    /// <summary>
    /// Does nothing, because the slot position cannot change.
    /// </summary>
    public void SetSlotDirect(int slotNumber) { }

    /// <summary>
    /// A new empty list is returned on each call; the controller has no nested panels.
    /// </summary>
    public IReadOnlyList<IScsPanel> InnerPanels => new List<IScsPanel>();

    public bool ShowPanelInConnectionSevice => true;

    public string? BlockFileName => Db!.BlockFileName;

    public string? BackBlockFileName => Db!.BackBlockFileName;

    public string BlockName => Db!.BlockName;

    public string BackBlockName => Db!.BackBlockName;


    public string DbDeviceName => Db!.DbName;

    #endregion

    /// <summary>
    /// Builds the tooltip in a fixed order: label, channel lines, device name, mounting height, the
    /// optional control device line, and then the slot socket lines.
    /// </summary>
    protected override string GetTooltipString()
    {
        var tt = new StringBuilder();
        tt.Append(Label + "\n");

        AppendCanalTooltip(tt);

        tt.AppendFormat(WireCommonLocalizationDictionary.Device_name.GetLocalizedString(), Db!.DbName);
        tt.AppendLine();
        tt
            .AppendFormat(ObjectLibOpsLocalizationDictionary.Mounting_height.GetLocalizedString() + "\n", MountingHeightMm);

        var master = GetMasterStr();
        // The control device line is added only when GetMasterStr returns text.
        if (!String.IsNullOrEmpty(master))
        {
            tt.AppendFormat(ObjectLibOpsLocalizationDictionary.Tooltip_ControlDevice.GetLocalizedString() + "\n", master);
        }

        MakeSlotSocketTooltips(tt);

        return tt.ToString();
    }

    #region PoE

    /// <summary>
    /// Both PoE values come straight from the record's consumer fields and require it to be
    /// attached.
    /// </summary>
    public bool IsPoE => Db!.IsConsumerPoE;

    public double PoePower => Db!.ConsumerPoePower;

    #endregion

    /// <summary>
    /// These explicit implementations route to base members. IBusDevice.Db therefore returns the
    /// untyped base record rather than the DbOpsController view declared above.
    /// </summary>
    string IOpsDevice.ObjectLabel { get => base.ObjectLabel; set => base.ObjectLabel = value; }
    IDbObject? IBusDevice.Db => base.Db;
}
