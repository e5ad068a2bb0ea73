using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Kinds;
using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.ObjectLib.ASU.Db.Wiring.Modules;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.TrainDevices;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Layout;

/// <summary>
/// How the controllers of one place are laid out: which signals the project ties to the ports of a unit, the reserve
/// of addresses, and how the signals are put on the ports.
/// </summary>
public sealed class LayoutRules<S, H> where S : IUnitSignal
{
    private readonly Func<H, ImmutableArray<PortLink<S>>> _linksOf;
    private readonly double _reserve;
    private readonly Func<ImmutableArray<DbOpsTrainKitItem>, ImmutableArray<PortLink<S>>, double, PortFill<S>> _fill;
    private readonly IEqualityComparer<H> _units;

    /// <summary>The rules.</summary>
    /// <param name="linksOf">The signals the project ties to the ports of a unit.</param>
    /// <param name="reserve">The share of the addresses of a port kept in reserve, in percent.</param>
    /// <param name="fill">Puts the signals tied to the ports of a device on them (e.g. <see cref="PortFill{S}.OnPorts"/>).</param>
    /// <param name="units">Tells whether two units are the same.</param>
    public LayoutRules(Func<H, ImmutableArray<PortLink<S>>> linksOf, double reserve,
        Func<ImmutableArray<DbOpsTrainKitItem>, ImmutableArray<PortLink<S>>, double, PortFill<S>> fill,
        IEqualityComparer<H> units)
    {
        Guard.ThrowIf.Argument.IsNull(linksOf);
        Guard.ThrowIf.Argument.IsNull(fill);
        Guard.ThrowIf.Argument.IsNull(units);
        _linksOf = linksOf;
        _reserve = reserve;
        _fill = fill;
        _units = units;
    }

    /// <summary>
    /// The layout of the controller <paramref name="unit"/> of the catalog device <paramref name="device"/> and the
    /// kind <paramref name="kind"/>, with the modules <paramref name="modules"/> hung on it. A module whose slot is no
    /// slot of the controller for modules is detached.
    /// </summary>
    public ControllerLayout<S, H> Of(H unit, IDbObject? device, CabinetDeviceKind kind, ImmutableArray<HungUnit<H>> modules)
    {
        Guard.ThrowIf.Argument.IsNull(kind);
        var fill = FillOf(unit, device);
        var slots = fill.Ports.Select(port => port.Slot).Where(PortSlots.IsModuleSlot).ToImmutableArray();
        var hung = modules.Select(module => new ModuleLayout<S, H>(
                module.Unit,
                module.Device as DbOpsDevice,
                module.HostPortId == 0 ? null : slots.FirstOrDefault(slot => slot.TrainId == module.HostPortId),
                FillOf(module.Unit, module.Device),
                ModuleSlots.ConnectorsOf(module.Device)))
            .ToImmutableArray();
        return new ControllerLayout<S, H>(unit, device, kind, fill, hung, ModuleSlots.ConnectorsOf(device), _units, FillOf);
    }

    private PortFill<S> FillOf(H unit, IDbObject? device) =>
        _fill(device.Connections().Where(PortSlots.IsPort).ToImmutableArray(), _linksOf(unit), _reserve);
}
