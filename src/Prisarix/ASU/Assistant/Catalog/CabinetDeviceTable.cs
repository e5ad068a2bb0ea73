using System;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

namespace Prisarix.ASU.Assistant.Catalog;

/// <summary>
/// The devices of a cabinet: controllers, modules and power supplies.
/// </summary>
/// <typeparam name="TDevice">The type of the device, <see cref="DbOpsDevice"/> of a sort of them.</typeparam>
public sealed class CabinetDeviceTable<TDevice> : DeviceTable<TDevice>
    where TDevice : DbOpsDevice
{
    /// <param name="name">The canonical name of the table.</param>
    /// <param name="kind">The naming of a record of the table.</param>
    /// <param name="subtype">The sort of the device by the catalog, <see langword="null"/> if there is none.</param>
    /// <exception cref="ArgumentNullException"><paramref name="name"/> or <paramref name="kind"/> is <see langword="null"/>.</exception>
    public CabinetDeviceTable(string name, string kind, Func<TDevice, Enum>? subtype)
        : base(name, kind, subtype)
    {
        // The base constructor runs first, so these checks only run after the base has accepted
        // the same arguments.
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(kind);
    }

    /// <summary>
    /// The port kind of a connection type.
    /// </summary>
    protected override PortKind KindOf(DbOpsLink connectionType) => PortKind.Of(connectionType);
}
