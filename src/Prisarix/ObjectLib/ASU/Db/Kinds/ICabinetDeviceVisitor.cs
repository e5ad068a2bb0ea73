using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.OPS.Db.DbTables.DbDevices;

namespace Prisarix.ObjectLib.ASU.Db.Kinds;

/// <summary>
/// Reads a catalog device that stands in a cabinet by its kind (<see cref="CabinetDeviceKind.Accept{T}"/>).
/// </summary>
public interface ICabinetDeviceVisitor<out T>
{
    /// <summary>A controller.</summary>
    T Controller(DbOpsController device);

    /// <summary>A module of a controller.</summary>
    T Module(DbOpsControlAndOperationDevice device);

    /// <summary>An input-output module.</summary>
    T IoModule(DbAsuIoModule device);

    /// <summary>A power supply.</summary>
    T PowerSupply(DbOpsReservePowerSupply device);
}
