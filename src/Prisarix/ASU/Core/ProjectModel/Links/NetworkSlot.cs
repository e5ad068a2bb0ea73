using Prisarix.OPS.Db.DbTables.TrainDevices;

namespace Prisarix.ASU.Core.ProjectModel.Links;

/// <summary>
/// A connection's place on a device, identified by its train id, with its label, its occupancy
/// and whether it is a port.
/// </summary>
public readonly record struct NetworkSlot(DbOpsTrainKitItem Connection, string Label,
    bool IsOccupied, bool IsPort)
{
    /// <summary>
    /// The slot's id is always its connection's train id; nothing else sets it.
    /// </summary>
    public int Id => Connection.TrainId;
}
