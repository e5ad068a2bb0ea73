/*
 * Turns a project controller or a node controller into one network view: a key, the catalog
 * device, a marking and slots. Both factories pass the device, its fill, its connectors and a
 * modules test to SlotsOf. SlotsOf pools the ports and connectors by id, then walks the catalog
 * device's connections, so the order and count of slots follow DeviceSlots.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Kinds;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Wiring.Links;
using Prisarix.ObjectLib.ASU.Db.Wiring.Modules;

namespace Prisarix.ASU.Core.ProjectModel.Links;

/// <summary>
/// A device resolved onto the network: its key, its catalog device, its marking and its slots.
/// </summary>
public sealed class NetworkDevice
{
    private NetworkDevice(NetworkKey key, IDbObject device, string marking,
        ImmutableArray<NetworkSlot> slots)
    {
        Key = key;
        Device = device;
        Marking = marking;
        Slots = slots;
    }

    public NetworkKey Key { get; }

    public IDbObject Device { get; }

    /// <summary>
    /// Computed again from Device on each read, not stored.
    /// </summary>
    public CabinetDeviceKind Kind => CabinetDeviceKind.For(Device);

    public string Marking { get; }

    public ImmutableArray<NetworkSlot> Slots { get; }

    /// <summary>
    /// The nullable cast makes FirstOrDefault return null rather than a default slot when no slot
    /// has the id.
    /// </summary>
    public NetworkSlot? Slot(int id) =>
        Slots.Where(slot => slot.Id == id)
            .Select(slot => (NetworkSlot?)slot)
            .FirstOrDefault();

    /// <summary>
    /// Keyed by the cabinet-device row; a port counts as hosting modules when ModulesOn returns a
    /// non-empty result for it.
    /// </summary>
    internal static NetworkDevice Of(ProjectController controller)
    {
        Guard.ThrowIf.Argument.IsNull(controller);

        var row = controller.Row;
        var device = controller.Layout.Device;
        return new NetworkDevice(NetworkKey.Of(row), device, controller.Marking,
            SlotsOf(device, controller.Fill, controller.Connectors,
                port => !controller.ModulesOn(port).IsEmpty));
    }

    internal static NetworkDevice Of(NodeController controller)
    {
        Guard.ThrowIf.Argument.IsNull(controller);

        // Keyed by node row id and unit id, so two units of one node get different keys.
        return new NetworkDevice(NetworkKey.Of(controller.Node, controller.Unit), controller.Device,
            controller.Marking,
            SlotsOf(controller.Device, controller.Fill, controller.Connectors,
                port => !controller.ModulesOn(port).IsEmpty));
    }

    /// <summary>
    /// The device's connections as slots, labelled and marked from the fill's ports - occupied
    /// when not free or hosting modules - and from the connectors. A port wins over a connector
    /// with the same id.
    /// </summary>
    private static ImmutableArray<NetworkSlot> SlotsOf(IDbObject device, ControllerFill fill,
        ImmutableArray<Connector> connectors, Func<ControllerPort, bool> hostsModules)
    {
        // Connectors are never marked occupied; only ports can be.
        var slots = fill.Ports.Select(port => (port.Id, port.Label, Occupied: !port.IsFree || hostsModules(port), Port: true))
            .Concat(connectors.Select(connector =>
                (Id: connector.Connection.TrainId, connector.Label, Occupied: false, Port: false)))
            .ToImmutableArray();

        return DeviceSlots.Of(device)
            .Select(connection =>
            {
                // First throws when a catalog connection has no port or connector with its train
                // id.
                var (_, label, occupied, port) = slots.First(candidate => candidate.Id == connection.TrainId);
                return new NetworkSlot(connection, label, occupied, port);
            })
            .ToImmutableArray();
    }
}
