using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.DbTables.TrainDevices;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

/// <summary>
/// A signal port of a device with the signals placed on it. A port whose connection type gives addresses takes many
/// signals, one an address; any other port takes one signal.
/// </summary>
public sealed class DevicePort<S>
{
    private readonly int _addressCount;

    /// <summary>
    /// The port of the connection <paramref name="slot"/> with the signals <paramref name="signals"/> in their order.
    /// A part of the addresses of the port, <paramref name="reserve"/> percent, is kept in reserve and counts as not
    /// to be taken.
    /// </summary>
    public DevicePort(DbOpsTrainKitItem slot, IEnumerable<S> signals, double reserve)
    {
        Guard.ThrowIf.Argument.IsNull(slot);
        Guard.ThrowIf.Argument.IsNull(signals);
        Slot = slot;
        Type = slot.ConnectionType();
        Kind = PortKind.Of(Type);
        Label = PortSlots.LabelOf(slot);
        _addressCount = Math.Max(0, Type.AddressCount);
        TakesMany = _addressCount > 0;
        // The reserve is a share in percent of the port's addresses; what is left of them, rounded down, is the
        // capacity the layout counts with.
        AddressCapacity = TakesMany
            ? (int?)Math.Max(0, (int)Math.Floor(_addressCount * (1.0 - Math.Clamp(reserve, 0.0, 100.0) / 100.0)))
            : null;
        // Addresses are handed out from 1 in the signals' order, up to the port's full count of addresses.
        Signals = signals.Select((signal, index) => TakesMany
                ? index < _addressCount
                    ? new PortSignal<S>(signal, Address(index), false)
                    : new PortSignal<S>(signal, string.Empty, true)
                : new PortSignal<S>(signal, string.Empty, false))
            .ToImmutableArray();
    }

    /// <summary>The device's connection that is the port.</summary>
    public DbOpsTrainKitItem Slot { get; }

    /// <summary>The port's id: the train id of the connection.</summary>
    public int Id => Slot.TrainId;

    /// <summary>The connection type of the port.</summary>
    public DbOpsLink Type { get; }

    /// <summary>The kind of the port.</summary>
    public PortKind Kind { get; }

    /// <summary>The port's label on its device.</summary>
    public string Label { get; }

    /// <summary>The signals placed on the port, in their order.</summary>
    public ImmutableArray<PortSignal<S>> Signals { get; }

    /// <summary>Whether the port takes many signals, one an address.</summary>
    public bool TakesMany { get; }

    /// <summary>How many addresses of the port may be taken, less the reserve; null for a port of one signal.</summary>
    public int? AddressCapacity { get; }

    /// <summary>How many places of the port the signals take: addresses on a port of many signals.</summary>
    public int AddressesTaken => TakesMany ? Signals.Count(placed => !placed.LacksAddress) : Signals.Length;

    /// <summary>How many more signals the port takes.</summary>
    public int Room => TakesMany ? Math.Max(0, AddressCapacity!.Value - AddressesTaken) : (IsFree ? 1 : 0);

    /// <summary>The next free address of a port of many signals; empty when none is left, or for a port of one signal.</summary>
    public string NextAddress => TakesMany && Signals.Length < _addressCount ? Address(Signals.Length) : string.Empty;

    /// <summary>Whether no signal is placed on the port.</summary>
    public bool IsFree => Signals.IsEmpty;

    /// <summary>Whether the signals of a port of many signals take more addresses than the capacity, or lack one.</summary>
    public bool IsOverfull => TakesMany && (AddressesTaken > AddressCapacity!.Value || Signals.Any(placed => placed.LacksAddress));

    /// <summary>Whether a port of one signal holds more than one.</summary>
    public bool IsOverloaded => !TakesMany && Signals.Length > 1;

    private static string Address(int index) => (index + 1).ToString(CultureInfo.InvariantCulture);
}
