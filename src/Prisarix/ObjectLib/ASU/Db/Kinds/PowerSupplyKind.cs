/*
 * Marks records of the power supply table as a cabinet kind that takes no hung devices and gets no
 * signals, and hands such records to the visitor's power supply method.
 */
using System;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.OPS.Db.DbTables.DbDevices;

namespace Prisarix.ObjectLib.ASU.Db.Kinds;

/// <summary>
/// A power supply.
/// </summary>
public sealed class PowerSupplyKind : CabinetDeviceKind
{
    /// <summary>
    /// Private so that Instance stays the only object, since the kind checks compare kinds with ==.
    /// </summary>
    private PowerSupplyKind()
    {
    }

    /// <summary>The one object of the kind.</summary>
    public static PowerSupplyKind Instance { get; } = new();

    /// <inheritdoc />
    public override Type CatalogTable => typeof(DbOpsReservePowerSupply);

    /// <inheritdoc />
    protected override T? AcceptOwn<T>(IDbObject device, ICabinetDeviceVisitor<T> visitor) where T : class =>
        visitor.PowerSupply((DbOpsReservePowerSupply)device);
}
