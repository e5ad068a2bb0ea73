using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.OPS.Db.DbTables.DbDevices;

namespace Prisarix.ASU.Core.ProjectModel.Kinds;

/// <summary>
/// Reads a standalone field device by its kind (<see cref="StandaloneDeviceKind.Accept{T}"/>).
/// </summary>
public interface IStandaloneDeviceVisitor<out T>
{
    /// <summary>A sensor.</summary>
    T Sensor(DbAsuSensor device);

    /// <summary>A switching device.</summary>
    T Switching(DbAsuSwitchingDevice device);

    /// <summary>An actuator.</summary>
    T Actuator(DbOpsExecutiveDevice device);
}
