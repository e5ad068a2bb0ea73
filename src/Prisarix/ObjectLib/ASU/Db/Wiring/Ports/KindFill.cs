using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

/// <summary>
/// The ports of one kind of a device with the signals of that kind: those placed on the ports and those left over.
/// </summary>
public sealed class KindFill<S>
{
    /// <summary>The kind <paramref name="kind"/> over its ports and the signals that found no port.</summary>
    public KindFill(PortKind kind, ImmutableArray<DevicePort<S>> ports, ImmutableArray<S> unplaced)
    {
        Guard.ThrowIf.Argument.IsNull(kind);
        Kind = kind;
        Ports = ports;
        Unplaced = unplaced;
        Signals = ports.SelectMany(port => port.Signals.Select(placed => placed.Signal)).Concat(unplaced).ToImmutableArray();
    }

    /// <summary>The kind.</summary>
    public PortKind Kind { get; }

    /// <summary>The ports of the kind in their order.</summary>
    public ImmutableArray<DevicePort<S>> Ports { get; }

    /// <summary>The signals of the kind: placed ones in the order of the ports, then the unplaced ones.</summary>
    public ImmutableArray<S> Signals { get; }

    /// <summary>The signals of the kind that found no port.</summary>
    public ImmutableArray<S> Unplaced { get; }

    /// <summary>How many signals the ports take: an address each on ports of many signals, one on any other.</summary>
    public int Capacity => Ports.Sum(port => port.TakesMany ? port.AddressCapacity!.Value : 1);

    /// <summary>How many places of the ports the placed signals take.</summary>
    public int Used => Ports.Sum(port => port.AddressesTaken);

    /// <summary>How many places are left.</summary>
    public int Free => System.Math.Max(0, Capacity - Used);

    /// <summary>Whether the signals of the kind ask for more than the ports take.</summary>
    public bool IsOverloaded =>
        !Unplaced.IsEmpty || Used > Capacity || Ports.Any(port => port.IsOverfull || port.IsOverloaded);
}
