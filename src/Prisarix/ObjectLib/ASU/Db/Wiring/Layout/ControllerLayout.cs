using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Kinds;
using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.ObjectLib.ASU.Db.Wiring.Drop;
using Prisarix.ObjectLib.ASU.Db.Wiring.Modules;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.TrainDevices;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Layout;

/// <summary>
/// The layout of a controller: its ports with the signals laid out on them, the modules hung on its slots with their
/// own layouts, and its connectors.
/// </summary>
public sealed class ControllerLayout<S, H> where S : IUnitSignal
{
    private readonly IEqualityComparer<H> _units;
    private readonly Func<H, IDbObject?, PortFill<S>>? _refill;

    /// <summary>The layout of the controller <paramref name="unit"/>.</summary>
    /// <param name="unit">The controller's unit (its row).</param>
    /// <param name="device">The controller's catalog device.</param>
    /// <param name="kind">The kind of the controller.</param>
    /// <param name="fill">The controller's ports with their signals.</param>
    /// <param name="modules">The modules hung on the controller.</param>
    /// <param name="connectors">The controller's connectors.</param>
    /// <param name="units">Tells whether two units are the same.</param>
    /// <param name="refill">
    /// Lays the signals of a unit out on the ports of another catalog device (<see cref="WithDevice"/>); without it a
    /// unit keeps its own fill.
    /// </param>
    public ControllerLayout(H unit, IDbObject device, CabinetDeviceKind kind, PortFill<S> fill,
        ImmutableArray<ModuleLayout<S, H>> modules, ImmutableArray<Connector> connectors, IEqualityComparer<H> units,
        Func<H, IDbObject?, PortFill<S>>? refill = null)
    {
        Guard.ThrowIf.Argument.IsNull(kind);
        Guard.ThrowIf.Argument.IsNull(fill);
        Guard.ThrowIf.Argument.IsNull(units);
        Unit = unit;
        Device = device;
        Kind = kind;
        Fill = fill;
        Modules = modules;
        Connectors = connectors;
        _units = units;
        _refill = refill;
    }

    /// <summary>The controller's unit (its row).</summary>
    public H Unit { get; }

    /// <summary>The controller's catalog device.</summary>
    public IDbObject Device { get; }

    /// <summary>The kind of the controller.</summary>
    public CabinetDeviceKind Kind { get; }

    /// <summary>The controller's ports with their signals.</summary>
    public PortFill<S> Fill { get; }

    /// <summary>The signals given to the controller itself.</summary>
    public ImmutableArray<S> Signals => Fill.Signals;

    /// <summary>The modules hung on the controller, in their order.</summary>
    public ImmutableArray<ModuleLayout<S, H>> Modules { get; }

    /// <summary>The controller's connectors.</summary>
    public ImmutableArray<Connector> Connectors { get; }

    /// <summary>Whether modules hang on the controller: its kind takes modules and it has slots for them.</summary>
    public bool TakesModules => !Kind.ChildTables.IsEmpty && Fill.Ports.Any(port => PortSlots.IsModuleSlot(port.Slot));

    /// <summary>Whether signals go on the controller: it or one of its modules has a signal port.</summary>
    public bool TakesSignals => Fills.Any(fill => SignalPorts(fill).Any());

    /// <summary>The channels the signal ports of the controller and of its modules provide in all.</summary>
    public int TotalCapacity => Fills.Sum(fill => SignalPorts(fill).Sum(port => port.TakesMany ? port.AddressCapacity!.Value : 1));

    /// <summary>The channels the placed signals of the controller and of its modules take in all.</summary>
    public int TotalUsed => Fills.Sum(fill => SignalPorts(fill).Sum(port => port.AddressesTaken));

    /// <summary>The channels left free in all.</summary>
    public int TotalFree => Math.Max(0, TotalCapacity - TotalUsed);

    private IEnumerable<PortFill<S>> Fills => new[] { Fill }.Concat(Modules.Select(module => module.Fill));

    /// <summary>The label of the controller's connection <paramref name="portId"/>; empty when it has none of that id.</summary>
    public string PortLabel(int portId)
    {
        var port = Fill.Ports.FirstOrDefault(candidate => candidate.Id == portId);
        if (port is not null)
            return port.Label;
        return Connectors.FirstOrDefault(connector => connector.Connection.TrainId == portId)?.Label ?? string.Empty;
    }

    /// <summary>
    /// The slots of the controller that the module <paramref name="module"/> of the catalog device
    /// <paramref name="device"/> may take: slots for modules, free or taken by that module itself, when the
    /// controller's kind takes the module's kind.
    /// </summary>
    public ImmutableArray<DbOpsTrainKitItem> PortsFor(IDbObject device, H module)
    {
        Guard.ThrowIf.Argument.IsNull(device);
        if (CabinetDeviceKind.For(device) is not { } kind || !Kind.Takes(kind))
            return ImmutableArray<DbOpsTrainKitItem>.Empty;
        return FreeModuleSlots(module, true);
    }

    /// <summary>
    /// The slots of the controller that a new module of the catalog device <paramref name="device"/> may take: free
    /// slots for modules, when the controller's kind takes the module's kind.
    /// </summary>
    public ImmutableArray<DbOpsTrainKitItem> PortsFor(IDbObject device)
    {
        Guard.ThrowIf.Argument.IsNull(device);
        if (CabinetDeviceKind.For(device) is not { } kind || !Kind.Takes(kind))
            return ImmutableArray<DbOpsTrainKitItem>.Empty;
        return FreeModuleSlots(default!, false);
    }

    /// <summary>
    /// The ports with their signals of the unit <paramref name="unit"/>: the controller's own or those of one of its
    /// modules; null when the unit is neither.
    /// </summary>
    public PortFill<S>? FillOf(H unit)
    {
        if (_units.Equals(Unit, unit))
            return Fill;
        return Modules.FirstOrDefault(module => _units.Equals(module.Unit, unit))?.Fill;
    }

    /// <summary>
    /// The layout as it would be with the catalog device <paramref name="device"/> in place of the device of the unit
    /// <paramref name="unit"/> (the controller or one of its modules): the unit's signals laid out on the new device's
    /// ports. Modules of a new controller keep their slots that it has too. A unit that is neither gives this layout.
    /// </summary>
    public ControllerLayout<S, H> WithDevice(H unit, IDbObject device)
    {
        Guard.ThrowIf.Argument.IsNull(device);
        if (_units.Equals(Unit, unit))
        {
            var fill = _refill?.Invoke(unit, device) ?? Fill;
            var slots = fill.Ports.Select(port => port.Slot).Where(PortSlots.IsModuleSlot).ToImmutableArray();
            var modules = Modules.Select(module => new ModuleLayout<S, H>(
                    module.Unit,
                    module.Device,
                    module.HostPort is null ? null : slots.FirstOrDefault(slot => slot.TrainId == module.HostPort.TrainId),
                    module.Fill,
                    module.Connectors))
                .ToImmutableArray();
            return new ControllerLayout<S, H>(Unit, device, Kind, fill, modules, ModuleSlots.ConnectorsOf(device), _units, _refill);
        }

        if (!Modules.Any(module => _units.Equals(module.Unit, unit)))
            return this;
        var replaced = Modules.Select(module => _units.Equals(module.Unit, unit)
                ? new ModuleLayout<S, H>(module.Unit, device as DbOpsDevice, module.HostPort,
                    _refill?.Invoke(unit, device) ?? module.Fill, ModuleSlots.ConnectorsOf(device))
                : module)
            .ToImmutableArray();
        return new ControllerLayout<S, H>(Unit, Device, Kind, Fill, replaced, Connectors, _units, _refill);
    }

    /// <summary>The slots for modules that no module but <paramref name="module"/> (when <paramref name="known"/>) takes.</summary>
    private ImmutableArray<DbOpsTrainKitItem> FreeModuleSlots(H module, bool known)
    {
        var taken = Modules.Where(other => !(known && _units.Equals(other.Unit, module)) && other.HostPort is not null)
            .Select(other => other.HostPort!.TrainId)
            .ToImmutableHashSet();
        return Fill.Ports.Select(port => port.Slot)
            .Where(slot => PortSlots.IsModuleSlot(slot) && !taken.Contains(slot.TrainId))
            .ToImmutableArray();
    }

    /// <summary>
    /// The catalog tables of the modules that hang on the controller: those of the kinds its kind takes, when it has
    /// slots for modules; empty otherwise.
    /// </summary>
    public ImmutableArray<Type> ModuleTables =>
        Fill.Ports.Any(port => PortSlots.IsModuleSlot(port.Slot)) ? Kind.ChildTables : ImmutableArray<Type>.Empty;

    /// <summary>Whether the unit <paramref name="unit"/> is the controller or one of the modules hung on it.</summary>
    public bool Holds(H unit) =>
        _units.Equals(Unit, unit) || Modules.Any(module => _units.Equals(module.Unit, unit));

    /// <summary>
    /// Whether a new module of the catalog device <paramref name="module"/> hangs on the controller: the controller's
    /// kind takes the module's kind and a slot for modules is free.
    /// </summary>
    public bool Fits(IDbObject module)
    {
        Guard.ThrowIf.Argument.IsNull(module);
        return CabinetDeviceKind.For(module) is { } kind && Kind.Takes(kind) && !FreeModuleSlots(default, false).IsEmpty;
    }

    /// <summary>
    /// Readies the catalog device <paramref name="module"/> to hang on the controller. A module of the catalog needs no
    /// change for it: whether it fits follows from its kind and the controller's free slots alone, so the record is
    /// left as it is.
    /// </summary>
    public void Prepare(IDbObject module)
    {
        Guard.ThrowIf.Argument.IsNull(module);
    }

    /// <summary>
    /// What dropping the signals <paramref name="signals"/> on the controller or on one of its modules,
    /// <paramref name="device"/>, would do: each signal, once by its key <paramref name="keyOf"/>, goes on the first
    /// port aimed at of the kind it asks for that has room left. A signal already on such a port stays there.
    /// </summary>
    public DropPlan<S, H> PlanDrop<TKey>(ImmutableArray<S> signals, H device, DropAim aim, Func<S, TKey> keyOf)
    {
        Guard.ThrowIf.Argument.IsNull(keyOf);
        var fill = _units.Equals(Unit, device)
            ? Fill
            : Modules.FirstOrDefault(module => _units.Equals(module.Unit, device))?.Fill;
        if (fill is null)
            return DropPlan<S, H>.Nowhere(signals, keyOf);

        var room = fill.Ports.ToDictionary(port => port, port => port.Room);
        var seen = new HashSet<TKey>();
        var moves = ImmutableArray.CreateBuilder<DropMove<S, H>>();
        var overflow = ImmutableArray.CreateBuilder<S>();
        var unfit = ImmutableArray.CreateBuilder<S>();
        foreach (var signal in signals)
        {
            var key = keyOf(signal);
            if (!seen.Add(key))
                continue;
            var kind = PortFill<S>.NeededBy(signal);
            var ports = SignalPorts(fill).Where(port => port.Kind == kind && aim.Aims(port.Id, port.Kind)).ToImmutableArray();
            if (ports.IsEmpty)
            {
                unfit.Add(signal);
                continue;
            }

            if (ports.Any(port => port.Signals.Any(placed => EqualityComparer<TKey>.Default.Equals(keyOf(placed.Signal), key))))
                continue;
            var free = ports.FirstOrDefault(port => room[port] > 0);
            if (free is null)
            {
                overflow.Add(signal);
                continue;
            }

            room[free]--;
            moves.Add(new DropMove<S, H>(signal, device, free.Id));
        }

        return new DropPlan<S, H>(moves.ToImmutable(), overflow.ToImmutable(), unfit.ToImmutable());
    }

    private static IEnumerable<DevicePort<S>> SignalPorts(PortFill<S> fill) =>
        fill.Ports.Where(port => PortSlots.IsSignalPort(port.Slot));
}
