using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Wiring.Layout;
using Prisarix.ObjectLib.ASU.Db.Wiring.Modules;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using Prisarix.OPS.Db.DbTables.TrainDevices;

namespace Prisarix.ASU.Core.ProjectModel.Cabinets;

/// <summary>
/// One controller installation of the diagram, marking bound — the TypeScript
/// <c>ProjectController</c>. The computed layout is <see cref="Layout"/>; the marking is
/// built from <see cref="Row"/>'s own cabinet and position.
/// </summary>
public sealed class ProjectController
{
    /// <param name="layout">The underlying computed layout.</param>
    /// <param name="masks">The marking sentences of the circuit letters.</param>
    public ProjectController(ControllerLayout<DeviceConnection, DbAsuCabinetDevice> layout, MarkingMasks masks)
    {
        Guard.ThrowIf.Argument.IsNull(layout);
        Guard.ThrowIf.Argument.IsNull(masks);

        Layout = layout;
        // A controller whose row has no cabinet is marked with an empty cabinet position, not
        // null.
        Fill = ControllerFill.Of(layout.Fill, masks.MarkingOf(Row.Cabinet?.Position ?? string.Empty, Row.Position));
        // The modules are wrapped once here, so every module's marking is built with the same
        // masks as the controller's.
        Modules = layout.Modules.Select(module => new ProjectModule(module, masks)).ToImmutableArray();
    }

    /// <summary>The underlying computed layout.</summary>
    public ControllerLayout<DeviceConnection, DbAsuCabinetDevice> Layout { get; }

    /// <summary>The controller row (old <c>row</c>).</summary>
    public DbAsuCabinetDevice Row => Layout.Unit;

    /// <summary>The controller's full marking (old <c>marking</c>).</summary>
    public string Marking => Fill.Marking;

    /// <summary>The unit's own signals (old <c>signals</c>).</summary>
    public ImmutableArray<DeviceConnection> Signals => Layout.Signals;

    /// <summary>The controller's split over its ports (<see cref="ControllerFill"/>).</summary>
    public ControllerFill Fill { get; }

    /// <summary>The modules placed on the controller (old <c>modules</c>).</summary>
    public ImmutableArray<ProjectModule> Modules { get; }

    /// <summary>The connectors the controller carries (old <c>connectors</c>).</summary>
    public ImmutableArray<Connector> Connectors => Layout.Connectors;

    /// <summary>The channels the controller's ports provide in all.</summary>
    public int TotalCapacity => Layout.TotalCapacity;

    /// <summary>The channels the controller's settled signals need in all.</summary>
    public int TotalUsed => Layout.TotalUsed;

    /// <summary>The channels of the controller left free in all.</summary>
    public int TotalFree => Layout.TotalFree;

    /// <summary>The controller-relative label of the port <paramref name="portId"/>.</summary>
    /// <param name="portId">The port's id.</param>
    /// <returns>The label.</returns>
    public string PortLabel(int portId) => Layout.PortLabel(portId);

    /// <summary>The modules plugged into <paramref name="port"/>.</summary>
    /// <param name="port">The controller port.</param>
    /// <returns>The modules whose host slot is that port.</returns>
    public ImmutableArray<ProjectModule> ModulesOn(ControllerPort port)
    {
        Guard.ThrowIf.Argument.IsNull(port);

        // A detached module has no host port, so it never matches any port.
        return Modules.Where(module => module.HostPort?.TrainId == port.Id).ToImmutableArray();
    }
}

/// <summary>
/// One module placed on a controller, marking bound — the TypeScript
/// <c>DeviceCabinetModule</c>. The marking of <see cref="Fill"/> is built from
/// <see cref="Row"/>'s own cabinet and position.
/// </summary>
public sealed class ProjectModule
{
    private readonly ModuleLayout<DeviceConnection, DbAsuCabinetDevice> _layout;

    /// <param name="layout">The underlying computed module layout.</param>
    /// <param name="masks">The marking sentences of the circuit letters.</param>
    public ProjectModule(ModuleLayout<DeviceConnection, DbAsuCabinetDevice> layout, MarkingMasks masks)
    {
        Guard.ThrowIf.Argument.IsNull(layout);
        Guard.ThrowIf.Argument.IsNull(masks);

        _layout = layout;
        // The marking uses the module's own row, so a module on another cabinet's controller still
        // carries its own cabinet's position.
        Fill = ControllerFill.Of(layout.Fill, masks.MarkingOf(Row.Cabinet?.Position ?? string.Empty, Row.Position));
    }

    /// <summary>The placement row (old <c>row</c>).</summary>
    public DbAsuCabinetDevice Row => _layout.Unit;

    /// <summary>The module's full marking (old <c>marking</c>).</summary>
    public string Marking => Fill.Marking;

    /// <summary>
    /// The train slot the module plugs into, or <c>null</c> while detached (old
    /// <c>hostPort</c>).
    /// </summary>
    public DbOpsTrainKitItem? HostPort => _layout.HostPort;

    /// <summary>The controller-relative label of <see cref="HostPort"/>, blank when detached.</summary>
    public string HostPortLabel => _layout.HostPortLabel;

    /// <summary>Whether the host slot is no longer a settled controller port (old <c>isDetached</c>).</summary>
    public bool IsDetached => _layout.IsDetached;

    /// <summary>
    /// Whether the plugged module needs more channels than the slot provides (old
    /// <c>isOverfull</c>).
    /// </summary>
    public bool IsOverfull => _layout.IsOverfull;

    /// <summary>
    /// The module's internal split (<see cref="ControllerFill"/>, over the module's own
    /// layout).
    /// </summary>
    public ControllerFill Fill { get; }

    /// <summary>The connectors the module carries (old <c>connectors</c>).</summary>
    public ImmutableArray<Connector> Connectors => _layout.Connectors;

    /// <summary>
    /// Whether the module is detached, unsettled or overfull (old <c>needsAttention</c>).
    /// </summary>
    public bool NeedsAttention => _layout.NeedsAttention;

    /// <summary>The unit's own signals (old <c>signals</c>).</summary>
    public ImmutableArray<DeviceConnection> Signals => _layout.Signals;
}

/// <summary>
/// Per-signal placement lookup for the signals chart: given the devices, it answers for
/// each of their signals the seat it takes on the chart — on a controller port of its
/// device, or, for a signal without a port, the device's own seat.
/// </summary>
public static class SignalSeats
{
    /// <summary>
    /// Builds the signal-to-seat lookup over a set of devices. The first seat found for a
    /// signal is kept.
    /// </summary>
    /// <typeparam name="TDevice">The device type.</typeparam>
    /// <typeparam name="TSeat">The chart seat.</typeparam>
    /// <param name="devices">The devices.</param>
    /// <param name="fillOf">The fill of a device.</param>
    /// <param name="onPort">The seat of a signal placed on a controller port of the device.</param>
    /// <param name="withoutPort">The seat of a signal without a port.</param>
    /// <returns>The signal-to-seat lookup.</returns>
    public static ConstantDictionary<SignalKey, TSeat> Of<TDevice, TSeat>(
        IEnumerable<TDevice> devices,
        Func<TDevice, ControllerFill> fillOf,
        Func<TDevice, ControllerPort, ControllerPortSignal, TSeat> onPort,
        Func<TDevice, TSeat> withoutPort)
    {
        Guard.ThrowIf.Argument.IsNull(devices);
        Guard.ThrowIf.Argument.IsNull(fillOf);
        Guard.ThrowIf.Argument.IsNull(onPort);
        Guard.ThrowIf.Argument.IsNull(withoutPort);

        // TryAdd keeps the first seat found, so when a signal appears under several devices or
        // ports, device order and then port order decide where it is seated.
        ConstantDictionary<SignalKey, TSeat>.Builder builder = ConstantDictionary.CreateBuilder<SignalKey, TSeat>();
        foreach (TDevice device in devices)
        {
            ControllerFill fill = fillOf(device);
            // Port seats are added before unplaced ones, so a signal that is both on a port and
            // unplaced is seated on its port.
            foreach (ControllerPort port in fill.Ports)
            {
                foreach (ControllerPortSignal portSignal in port.Signals)
                {
                    SignalKey key = portSignal.Signal.Key;
                    builder.TryAdd(key, onPort(device, port, portSignal));
                }
            }

            // Unplaced signals of every type are seated at the device itself.
            foreach (DeviceConnection unplaced in fill.Types.SelectMany(type => type.Unplaced))
            {
                builder.TryAdd(unplaced.Key, withoutPort(device));
            }
        }

        return builder.MoveToConstant();
    }
}

/// <summary>
/// One connection-point type over a set of ports, with its assigned signals — the
/// TypeScript <c>TypeFill</c>.
/// </summary>
public sealed class TypeFill
{
    /// <summary>
    /// The assigned and unplaced signals of the type (old <c>ports</c> / <c>unplaced</c>).
    /// </summary>
    private readonly KindFill<DeviceConnection> _kind;

    /// <summary>Initializes a new instance of the <see cref="TypeFill"/> class.</summary>
    /// <param name="kind">The assigned and unplaced signals of the type.</param>
    /// <param name="ports">The ports the signals are assigned to.</param>
    internal TypeFill(KindFill<DeviceConnection> kind, ImmutableArray<ControllerPort> ports)
    {
        Guard.ThrowIf.Argument.IsNull(kind);
        _kind = kind;
        Ports = ports;
        // The need is computed once from the kind's signals at construction, so it does not follow
        // later changes to the kind.
        Signals = ConnectionNeed.Of(kind.Kind, kind.Signals);
    }

    /// <summary>The connection-point type (old <c>type</c>).</summary>
    public PortKind Kind => _kind.Kind;

    /// <summary>The signals of the type and what each one counts (old <c>signals</c>).</summary>
    public ConnectionNeed Signals { get; }

    /// <summary>The ports the signals are assigned to (old <c>ports</c>).</summary>
    public ImmutableArray<ControllerPort> Ports { get; }

    /// <summary>The signals of the type that are not assigned to any port (old <c>unplaced</c>).</summary>
    public ImmutableArray<DeviceConnection> Unplaced => _kind.Unplaced;

    /// <summary>The channels the ports provide (old <c>capacity</c>).</summary>
    public int Capacity => _kind.Capacity;

    /// <summary>The channels the settled signals need (old <c>used</c>).</summary>
    public int Used => _kind.Used;

    /// <summary>The channels left free (old <c>free</c>).</summary>
    public int Free => _kind.Free;

    /// <summary>Whether the signals need more channels than the ports provide (old <c>setExceed</c>).</summary>
    public bool IsOverloaded => _kind.IsOverloaded;
}
