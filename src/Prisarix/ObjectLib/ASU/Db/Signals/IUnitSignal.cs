using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.OPS.Db.DbTables.TrainDevices;

namespace Prisarix.ObjectLib.ASU.Db.Signals;

/// <summary>
/// A signal the wiring lays out on the ports of a controller: one connection of a device of a unit.
/// </summary>
public interface IUnitSignal
{
    /// <summary>The unit whose device gives the signal.</summary>
    DbAsuNodeTemplateUnit Unit { get; }

    /// <summary>The connection the signal runs over; its connection type names the port it needs.</summary>
    DbOpsTrainKitItem Connection { get; }
}
