using Prisarix.OPS.Db.DbTables.DbOpsLinks;

namespace Prisarix.OPS.Db.Interfaces;

/// <summary>
/// A device record that names its device type, which decides the loops (slot sockets) the device may
/// be connected to.
/// </summary>
public interface IDeviceType
{
    /// <summary>
    /// Device type of the record; null when none is set or the catalogue has no such type.
    /// </summary>
    DbOpsDeviceType DeviceType { get; }
}
