using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

namespace Prisarix.ASU.Core.ProjectModel.Signals;

/// <summary>Потребность цепи в питании — группа подключений одного вида цепи
/// (<see cref="PortKind.NeededBy"/>).</summary>
public sealed class ConnectionNeed
{
    private ConnectionNeed(PortKind kind, ImmutableArray<DeviceConnection> connections)
    {
        Kind = kind;
        Connections = connections;
    }

    /// <summary>Вид цепи потребности — <see cref="PortKind.NeededBy"/> типа подключения.</summary>
    public PortKind Kind { get; }

    /// <summary>Подключения устройств потребности в порядке обхода.</summary>
    public ImmutableArray<DeviceConnection> Connections { get; }

    /// <summary>Различные узлы потребности в порядке первого появления в подключениях.</summary>
    public ImmutableArray<DbAsuNodeInstance> Nodes =>
        Connections.Select(connection => connection.Node).DistinctBy(ProjectRowExtensions.Key).ToImmutableArray();

    /// <summary>Группирует подключения цепи <paramref name="connections"/> в потребности по
    /// <see cref="PortKind.NeededBy"/> типа подключения <see cref="AsuDeviceExtensions.ConnectionType"/>,
    /// устройства — в порядке обхода.</summary>
    public static ImmutableArray<ConnectionNeed> Of(ImmutableArray<DeviceConnection> connections) =>
        connections.GroupBy(c => PortKind.NeededBy(c.Connection.ConnectionType()))
            .Select(group => new ConnectionNeed(group.Key, group.ToImmutableArray()))
            .ToImmutableArray();

    /// <summary>Потребность из уже известного вида и подключений, без повторного группирования.</summary>
    /// <param name="kind">Вид цепи потребности.</param>
    /// <param name="connections">Подключения устройств потребности.</param>
    internal static ConnectionNeed Of(PortKind kind, ImmutableArray<DeviceConnection> connections)
    {
        // Connections are not checked or regrouped; the caller must make sure they all share this
        // kind.
        Guard.ThrowIf.Argument.IsNull(kind);
        return new ConnectionNeed(kind, connections);
    }
}
