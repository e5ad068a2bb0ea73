using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System.Collections.Generic;
using Prisarix.OPS.Db.Interfaces;

namespace Prisarix.OPS.Db.DbTables.DbDevices;

/// <summary>
/// Catalogue record of a reserve power supply: its kind, the currents it gives and the batteries it holds.
/// </summary>
[DataType(Name = "DbOpsReservePowerSupply", Text = ObjectLibOpsLocalizationDictionary.PowerSupply)]
[ItemSerializable]
public class DbOpsReservePowerSupply : DbOpsDevice, IShellable
{
    /// <summary>
    /// The empty record of this table, shared by every instance; DbEmptyObjectManager sets it.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }

    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

    /// <summary>
    /// Kind of reserve power supply.
    /// </summary>
    [DataFieldPrimitive(Name = "DeviceType", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(200)]
    public DbOpsReservePowerSupplyType DeviceType { get; set; }

    /// <summary>
    /// Capacity of the batteries built into the supply, A*h.
    /// </summary>
    [DataFieldPrimitive(Name = "BatteryCapacity", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(201)]
    public double BatteryCapacity { get; set; }

    /// <summary>
    /// Largest current the supply gives on duty, mA.
    /// </summary>
    [DataFieldPrimitive(Name = "MaxDutyCurrent", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(202)]
    public double MaxDutyCurrent { get; set; }

    /// <summary>
    /// Largest current the supply gives in alarm, mA.
    /// </summary>
    [DataFieldPrimitive(Name = "MaxFireCurrent", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(203)]
    public double MaxFireCurrent { get; set; }

    /// <summary>
    /// Rated output current of the supply, A.
    /// </summary>
    [DataFieldPrimitive(Name = "RatedOutputCurrent", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(204)]
    public double RatedOutputCurrent { get; set; }

    /// <summary>
    /// Output voltage of the supply, V.
    /// </summary>
    [DataFieldPrimitive(Name = "OutputVoltage", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(205)]
    public double OutputVoltage { get; set; }

    /// <summary>
    /// True when the number of batteries is fixed by the record and is not edited on the device.
    /// </summary>
    [DataFieldPrimitive(Name = "IsShowBatteryCount", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(206)]
    public bool IsShowBatteryCount { get; set; }
}
