using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.OPS.Db.DbTables.TrainDevices;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

/// <summary>
/// The ports of a device with the signals laid out on them, kind by kind. A signal goes only on a port of the kind
/// its connection asks for (<see cref="PortKind.NeededBy"/>); a signal that finds no such port with room is left
/// over in its kind.
/// </summary>
public sealed class PortFill<S> where S : IUnitSignal
{
    private PortFill(ImmutableArray<DevicePort<S>> ports, ImmutableArray<KindFill<S>> kinds, ImmutableArray<S> signals)
    {
        Ports = ports;
        Kinds = kinds;
        Signals = signals;
    }

    /// <summary>The ports of the device in the order of its connections.</summary>
    public ImmutableArray<DevicePort<S>> Ports { get; }

    /// <summary>The kinds of the ports and of the signals, in the order they first come.</summary>
    public ImmutableArray<KindFill<S>> Kinds { get; }

    /// <summary>The signals given to the device, placed or not.</summary>
    public ImmutableArray<S> Signals { get; }

    /// <summary>How many places of the ports the placed signals take.</summary>
    public int Used => Kinds.Sum(kind => kind.Used);

    /// <summary>
    /// The fill that puts each signal on the port the project ties it to (<paramref name="links"/>, in their order on
    /// each port). A signal tied to a port the device lacks, or to a port of another kind, is left over.
    /// </summary>
    /// <param name="ports">The signal ports of the device.</param>
    /// <param name="links">The signals tied to the ports.</param>
    /// <param name="reserve">The share of the addresses of a port kept in reserve, in percent.</param>
    public static PortFill<S> OnPorts(ImmutableArray<DbOpsTrainKitItem> ports, ImmutableArray<PortLink<S>> links, double reserve)
    {
        var placed = ports.ToDictionary(port => port, _ => new List<S>());
        var unplaced = new List<S>();
        foreach (var link in links.OrderBy(link => link.SortOrder))
        {
            var port = ports.FirstOrDefault(candidate => candidate.TrainId == link.PortId);
            if (port is not null && NeededBy(link.Signal) == PortKind.Of(port.ConnectionType()))
                placed[port].Add(link.Signal);
            else
                unplaced.Add(link.Signal);
        }

        return Of(ports, placed, unplaced, reserve);
    }

    /// <summary>
    /// The fill that spreads the signals over the ports in their order: each signal goes on the first port of its kind
    /// that has room left.
    /// </summary>
    /// <param name="ports">The signal ports of the device.</param>
    /// <param name="signals">The signals.</param>
    /// <param name="reserve">The share of the addresses of a port kept in reserve, in percent.</param>
    public static PortFill<S> Spread(ImmutableArray<DbOpsTrainKitItem> ports, ImmutableArray<S> signals, double reserve)
    {
        var placed = ports.ToDictionary(port => port, _ => new List<S>());
        var unplaced = new List<S>();
        foreach (var signal in signals)
        {
            var kind = NeededBy(signal);
            var port = ports.FirstOrDefault(candidate => PortKind.Of(candidate.ConnectionType()) == kind
                && new DevicePort<S>(candidate, placed[candidate], reserve).Room > 0);
            if (port is not null)
                placed[port].Add(signal);
            else
                unplaced.Add(signal);
        }

        return Of(ports, placed, unplaced, reserve);
    }

    /// <summary>The kind of port the signal asks for.</summary>
    public static PortKind NeededBy(S signal) => PortKind.NeededBy(signal.Connection.ConnectionType());

    private static PortFill<S> Of(ImmutableArray<DbOpsTrainKitItem> slots, Dictionary<DbOpsTrainKitItem, List<S>> placed,
        List<S> unplaced, double reserve)
    {
        var ports = slots.Select(slot => new DevicePort<S>(slot, placed[slot], reserve)).ToImmutableArray();
        // Kinds come in the order of the ports, then the kinds that only left-over signals ask for.
        var kinds = ports.Select(port => port.Kind)
            .Concat(unplaced.Select(NeededBy))
            .Distinct()
            .Select(kind => new KindFill<S>(kind,
                ports.Where(port => port.Kind == kind).ToImmutableArray(),
                unplaced.Where(signal => NeededBy(signal) == kind).ToImmutableArray()))
            .ToImmutableArray();
        var signals = ports.SelectMany(port => port.Signals.Select(signal => signal.Signal)).Concat(unplaced).ToImmutableArray();
        return new PortFill<S>(ports, kinds, signals);
    }
}
