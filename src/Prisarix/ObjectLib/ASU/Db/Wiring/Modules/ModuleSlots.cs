using System.Collections.Immutable;
using System.Linq;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Kinds;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using Prisarix.OPS.Db.DbTables.TrainDevices;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Modules;

/// <summary>
/// The slots of a device that modules hang on, and the connectors of a device.
/// </summary>
public static class ModuleSlots
{
    /// <summary>The module slots of the catalog device, in the order of its connections.</summary>
    public static ImmutableArray<DbOpsTrainKitItem> Of(IDbObject? device) =>
        device.Connections().Where(PortSlots.IsModuleSlot).ToImmutableArray();

    /// <summary>
    /// Whether modules hang on the catalog device <paramref name="device"/> of the kind <paramref name="kind"/>: the
    /// kind takes modules and the device has slots for them.
    /// </summary>
    public static bool TakesModules(IDbObject? device, CabinetDeviceKind kind)
    {
        Guard.ThrowIf.Argument.IsNull(kind);
        return !kind.ChildTables.IsEmpty && !Of(device).IsEmpty;
    }

    /// <summary>The connectors of the catalog device, in the order of its connections.</summary>
    public static ImmutableArray<Connector> ConnectorsOf(IDbObject? device) =>
        device.Connections()
            .Where(PortSlots.IsConnector)
            .Select(connection => new Connector(connection, PortSlots.LabelOf(connection)))
            .ToImmutableArray();
}
