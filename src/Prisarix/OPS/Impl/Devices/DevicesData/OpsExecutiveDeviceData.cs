/*
 * Wraps an executive device's database record for use in the drawing. It exposes the device's
 * marks, supply currents, battery settings and PoE values as properties. Every value read from the
 * record goes through Db, which casts the inherited DbRef to DbOpsExecutiveDevice. The
 * ICurrentProvider members fall back to fixed defaults when there is no record, but BatteryCount,
 * DbDeviceName, IsPoE and PoePower read Db directly. Battery is looked up again from the stored
 * BatteryDbId on each read.
 */
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Static;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using System.ComponentModel;

namespace Prisarix.OPS.Impl.Devices.DevicesData;

[DbMapType(typeof(DbOpsExecutiveDevice))]
[UgoType(5052, Text = ObjectLibOpsLocalizationDictionary.ExecutiveDevice, Version = Version)]
public sealed class OpsExecutiveDeviceData : OpsDeviceData, IOpsExecutiveDevice, ICurrentProvider
{
    /// <summary>
    /// Passed as the Version of the UgoType attribute above, so the attribute and the constant stay
    /// in step.
    /// </summary>
    public const int Version = 5;

    public OpsExecutiveDeviceData(IAcadNet net) : base(net) { }

    /// <summary>
    /// Hides the base Db. The as cast yields null when DbRef holds a record of another type.
    /// </summary>
    public new DbOpsExecutiveDevice Db => DbRef as DbOpsExecutiveDevice;

    /// <summary>
    /// Returns the empty record of the executive device table rather than one from a base table.
    /// </summary>
    protected override IDbObject EmptyDbRef() { return DbOpsExecutiveDevice.EmptyObjRef; }

    public override object SelectUgoOpsDeviceData()
    {
        return GetUgoName(typeof(OpsExecutiveDevice));
    }

    public override bool IsMasterDevice
    {
        get
        {
            // One or more slot sockets make the device a master whatever the base rule says. With
            // zero sockets the base class decides.
            if(SlotSockets.Count > 0)
                return true;

            return base.IsMasterDevice;
        }
    }

    #region MarkableObject

    /// <summary> Метка управляющего устроства </summary>
    public string MarkControlDevice => OpsDeviceMethods.MarkControlDevice(this).MarkDevice;

    /// <summary> Метка управляющего устроства </summary>
    public string MarkControllerDevice => GetMarkOfControlDevice();

    /// <summary> Метка поездной линии для ведомого </summary>
    public string MarkSlaveTrainNumber => GetSlaveTrainNumber();

    /// <summary> Метка поездной линии для ведомого </summary>
    public string MarkSlaveTrainLabel => GetSlaveTrainLabel();

    /// <summary> Расширенная  метка устроства </summary>
    public string MarkTrainNumber => TrainNumberForMarkingStr;

    /// <summary> Расширенная адресная  метка устроства </summary>
    public string AddressTrainNumber => DeviceAddressPrp;

    #endregion

    public string Category => LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsExecutiveDevice);

    public bool IsCanReplaceObj => true;

    public override System.Enum Image => OpsImages.OpsImages.ExecutiveDevice;

    #region Реализация интерфейса ICurrentProvider

    /// <summary>
    /// Explicit implementation, so it is reachable only through ICurrentProvider. It reports
    /// DutyCurrent, or 0 when there is no record.
    /// </summary>
    double ICurrentProvider.IstandBy => Db?.DutyCurrent ?? 0;

    double ICurrentProvider.Ialarm => Db?.FireCurrent ?? 0;

    /// <summary>
    /// With no record this defaults to true, while IsBatterySupply defaults to false.
    /// </summary>
    public bool IsTrainSupply => Db?.TrainSupply ?? true;

    public bool IsBatterySupply => Db?.IsBatterySupply ?? false;

    /// <summary>
    /// Mirrors IsBatterySupply, so a battery-supplied device always reports having batteries.
    /// </summary>
    public bool HasBatteries => IsBatterySupply;

    #endregion

    #region Реализация интерфейса IBatteryCompartment

    /// <summary>
    /// Stores only the battery's id. The converter and editor let the property grid pick a
    /// DbOpsStorageBattery record, and the reset item clears the choice.
    /// </summary>
    [UgoProperty]
    [PropertyOrder(105)]
    [TypeConverter(typeof(DbIdConverter<DbOpsStorageBattery>))]
    [Property(Text = ObjectLibOpsLocalizationDictionary.Battery, Category = ObjectLibOpsLocalizationDictionary.OpsDeviceProperties, EditorType = typeof(DbIdEditorT<DbOpsStorageBattery>), HasResetMenuItem = true)]
    public int BatteryDbId { get; set; }

    public DbOpsStorageBattery Battery
    {
        // Yields null when the lookup finds nothing or the found object is not a
        // DbOpsStorageBattery.
        get { return (Net.DatabaseObjects.GetDataObject(typeof(DbOpsStorageBattery), BatteryDbId))?.Object as DbOpsStorageBattery; }
    }

    [PropertyOrder(106)]
    [Property(Text = ObjectLibOpsLocalizationDictionary.BatteryCount, Category = ObjectLibOpsLocalizationDictionary.OpsDeviceProperties, ReadOnly = true)]
    public int BatteryCount
    {
        // Comes from the device record, not from Battery, and is read-only in the grid.
        get { return Db.BatteryCount; }
    }

    #endregion

    public string DbDeviceName
    {
        get { return Db.DbName; }
    }

    public bool IsPoE
    {
        get { return Db.IsPoE; }
    }

    public double PoePower
    {
        get { return Db.PoePower; }
    }

    /// <summary>
    /// Gives IBusDevice the untyped base record rather than the typed Db of this class.
    /// </summary>
    IDbObject SCS.IBusDevice.Db => base.Db;
} // class OpsExecutiveDeviceData
