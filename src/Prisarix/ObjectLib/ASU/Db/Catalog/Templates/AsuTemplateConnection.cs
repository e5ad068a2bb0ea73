using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.OPS.Db.DbTables.TrainDevices;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates;

/// <summary>
/// A signal of a node template: one connection of the catalog device of one of its field-device units.
/// </summary>
public sealed class AsuTemplateConnection : IUnitSignal
{
    /// <summary>The signal of the connection <paramref name="connection"/> of the unit's device.</summary>
    /// <param name="unitIndex">The unit's place among the units of the template.</param>
    /// <param name="unit">The unit.</param>
    /// <param name="device">The unit's catalog device.</param>
    /// <param name="connectionIndex">The connection's place among the connections of the device.</param>
    /// <param name="connection">The connection.</param>
    public AsuTemplateConnection(int unitIndex, DbAsuNodeTemplateUnit unit, IDbObject device, int connectionIndex,
        DbOpsTrainKitItem connection)
    {
        Guard.ThrowIf.Argument.IsNull(unit);
        Guard.ThrowIf.Argument.IsNull(device);
        Guard.ThrowIf.Argument.IsNull(connection);
        UnitIndex = unitIndex;
        Unit = unit;
        Device = device;
        ConnectionIndex = connectionIndex;
        Connection = connection;
    }

    /// <summary>The unit's place among the units of the template.</summary>
    public int UnitIndex { get; }

    /// <inheritdoc />
    public DbAsuNodeTemplateUnit Unit { get; }

    /// <summary>The unit's catalog device.</summary>
    public IDbObject Device { get; }

    /// <summary>The connection's place among the connections of the device.</summary>
    public int ConnectionIndex { get; }

    /// <inheritdoc />
    public DbOpsTrainKitItem Connection { get; }

    /// <summary>The key of the signal in its template: the unit's id and the connection's train id.</summary>
    public (int UnitId, int TrainId) Key => (Unit.UnitId, Connection.TrainId);
}
