namespace Prisarix.OPS.Db.DbTables.DbDevices;

/// <summary>
/// Kind of reserve power supply record.
/// </summary>
public enum DbOpsReservePowerSupplyType
{
    Charger,
    External,
    SecondaryPowerBlock,
    Storage,
    UPS
}
