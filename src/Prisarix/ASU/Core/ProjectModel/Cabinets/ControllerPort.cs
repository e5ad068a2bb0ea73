namespace Prisarix.ASU.Core.ProjectModel.Cabinets;

using System.Collections.Immutable;
using System.Linq;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;

/// <summary>
/// A controller port whose signals carry their assigned addresses and the markings derived for them.
/// </summary>
public sealed class ControllerPort
{
    private readonly DevicePort<DeviceConnection> _port;

    /// <summary>
    /// Initializes a controller port.
    /// </summary>
    internal ControllerPort(
        DevicePort<DeviceConnection> port,
        int channel,
        DeviceMarking device)
    {
        Guard.ThrowIf.Argument.IsNull(port);
        Guard.ThrowIf.Argument.IsNull(device);

        _port = port;
        Channel = channel;
        // Single-signal ports share this port marking with their one signal, so it is taken before
        // the signals are mapped.
        Marking = device.OfPort(port.Label);
        // The signals keep the port's order, and each one gets its marking from MarkingOf at
        // construction.
        Signals = port.Signals.Select(
                placed => new ControllerPortSignal(placed.Signal, placed.Address, placed.LacksAddress, MarkingOf(placed, device)))
            .ToImmutableArray();
        // A multi-signal port marks its next free address, and an empty next address yields empty
        // text. Any other port repeats its own marking.
        NextMarking = port.TakesMany
            ? (port.NextAddress.Length == 0 ? string.Empty : device.OnPort(port.Label, port.NextAddress))
            : Marking;
    }

    /// <summary>
    /// Gets the port identifier.
    /// </summary>
    public int Id => _port.Id;

    /// <summary>
    /// Gets the port type.
    /// </summary>
    public DbOpsLink Type => _port.Type;

    /// <summary>
    /// Gets the port kind.
    /// </summary>
    public PortKind Kind => _port.Kind;

    /// <summary>
    /// Gets the driver port label.
    /// </summary>
    public string Label => _port.Label;

    /// <summary>
    /// Gets the channel index.
    /// </summary>
    public int Channel { get; }

    /// <summary>
    /// Gets the device marking addressing the port.
    /// </summary>
    public string Marking { get; }

    /// <summary>
    /// Gets the marking for the next address of the port, or an empty text when there is no next
    /// address.
    /// </summary>
    public string NextMarking { get; }

    /// <summary>
    /// Gets the signals held by the port, each with its marking.
    /// </summary>
    public ImmutableArray<ControllerPortSignal> Signals { get; }

    /// <summary>
    /// Gets a value indicating whether the port holds no signals.
    /// </summary>
    public bool IsFree => _port.IsFree;

    /// <summary>
    /// Gets a value indicating whether the port takes many signals.
    /// </summary>
    public bool TakesMany => _port.TakesMany;

    /// <summary>
    /// Gets the address field capacity, or <c>null</c> when unlimited.
    /// </summary>
    public int? AddressCapacity => _port.AddressCapacity;

    /// <summary>
    /// Gets the number of addresses taken by the port.
    /// </summary>
    public int AddressesTaken => _port.AddressesTaken;

    /// <summary>
    /// Gets a value indicating whether the port is overfull.
    /// </summary>
    public bool IsOverfull => _port.IsOverfull;

    /// <summary>
    /// Gets a value indicating whether the port is overloaded.
    /// </summary>
    public bool IsOverloaded => _port.IsOverloaded;

    /// <summary>
    /// Determines whether the port holds a signal with the given key.
    /// </summary>
    public bool Holds(SignalKey signal) => Signals.Any(placed => placed.Signal.Key == signal);

    /// <summary>
    /// Gets the port-scoped marking of a placed signal.
    /// </summary>
    private string MarkingOf(PortSignal<DeviceConnection> placed, DeviceMarking device) =>
        _port.TakesMany ? (placed.LacksAddress ? string.Empty : device.OnPort(_port.Label, placed.Address)) : Marking;
}
