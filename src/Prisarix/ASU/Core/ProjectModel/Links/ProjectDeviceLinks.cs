using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Kinds;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

namespace Prisarix.ASU.Core.ProjectModel.Links;

/// <summary>
/// The device links of a project: the network derived from the project rows for a cabinet
/// layout, and linking, unlinking and device replacement, each reported to the network followers.
/// </summary>
public sealed class ProjectDeviceLinks
{
    private readonly IProjectStore _store;

    private readonly ProjectTreeCache _tree;

    private readonly CabinetLayoutCache _layouts;

    private readonly INetworkFollower _followers;

    /// <summary>
    /// One-entry cache: only the latest tree and layout pair is kept, so alternating layouts
    /// recompute every time.
    /// </summary>
    private (ProjectTree Tree, CabinetLayout Layout, DeviceNetwork Network)? _last;

    internal ProjectDeviceLinks(IProjectStore store, ProjectTreeCache tree,
        CabinetLayoutCache layouts, INetworkFollower followers)
    {
        Guard.ThrowIf.Argument.IsNull(store);
        Guard.ThrowIf.Argument.IsNull(tree);
        Guard.ThrowIf.Argument.IsNull(layouts);
        Guard.ThrowIf.Argument.IsNull(followers);

        _store = store;
        _tree = tree;
        _layouts = layouts;
        _followers = followers;
    }

    /// <summary>
    /// The device network of the current cabinet layout.
    /// </summary>
    public DeviceNetwork Network => NetworkOf(_layouts.Current);

    /// <summary>
    /// The device network of the given layout, derived from the project rows and recomputed
    /// only when the live tree or the layout changes.
    /// </summary>
    public DeviceNetwork NetworkOf(CabinetLayout layout)
    {
        Guard.ThrowIf.Argument.IsNull(layout);

        var tree = _tree.Current;
        // Compares by reference, so an equal but rebuilt tree or layout still forces a fresh
        // network.
        if (_last is { } last
            && ReferenceEquals(last.Tree, tree) && ReferenceEquals(last.Layout, layout))
        {
            return last.Network;
        }

        var fresh = DeviceNetwork.Of(layout, tree.DeviceLinks);
        _last = (tree, layout, fresh);
        return fresh;
    }

    /// <summary>
    /// Whether the two ends pair on the current network.
    /// </summary>
    public bool CanLink(LinkEnd from, LinkEnd to) => Network.Pair(from, to).HasValue;

    /// <summary>
    /// Links the two ends when they pair on the current network, returning the added row,
    /// or null when they do not.
    /// </summary>
    public DbAsuDeviceLink? Link(LinkEnd from, LinkEnd to)
    {
        // Captured before the change so the followers get the old network next to the new one.
        var network = Network;
        if (network.Pair(from, to) is not { } ends)
        {
            return null;
        }

        // The row's ends resolve against this tree, taken before the add; a key naming no row
        // leaves that column null.
        var tree = _tree.Current;
        var created = _store.Add<DbAsuDeviceLink>(row =>
        {
            (row.FirstDevice, row.FirstNode, row.FirstUnitId, row.FirstSlotId) = RowsOf(tree, ends.First);
            (row.SecondDevice, row.SecondNode, row.SecondUnitId, row.SecondSlotId) =
                RowsOf(tree, ends.Second);
        });

        // Network is read again after the add, so the new tree yields a recomputed network.
        _followers.Follow(network, Network);
        return created;
    }

    /// <summary>
    /// Removes a link and reports the network change to the followers.
    /// </summary>
    public bool Unlink(DbAsuDeviceLink link)
    {
        Guard.ThrowIf.Argument.IsNull(link);

        var network = Network;
        // The cascade may remove dependent rows too; on failure the followers are not told.
        if (!ProjectCascade.Of(_store).Remove(link).Run())
        {
            return false;
        }

        _followers.Follow(network, Network);
        return true;
    }

    /// <summary>
    /// Replaces a cabinet device's catalog device with another of the same kind, removing the
    /// signal links whose signals the new device's fill no longer holds and the device links
    /// the new device loses. Returns false when the kinds differ or a removal fails.
    /// </summary>
    public bool ReplaceDevice(DbAsuCabinetDevice row, IDbObject device)
    {
        Guard.ThrowIf.Argument.IsNull(row);
        Guard.ThrowIf.Argument.IsNull(device);

        // Kinds are compared by reference, so each kind must be a single shared instance.
        if (!ReferenceEquals(CabinetDeviceKind.For(device), row.Kind()))
        {
            return false;
        }

        var layout = _layouts.Current;
        // With no holding controller both key sets come out empty, and every signal link on this
        // device is removed.
        var controller = layout.Holding(row)?.Layout;
        var present = KeysOf(controller?.FillOf(row));
        // Only signals the current fill already holds are kept, and only when the new device's
        // fill holds them too.
        var kept = KeysOf(controller?.WithDevice(row, device).FillOf(row)).Where(present.Contains).ToHashSet();

        // Built directly rather than through the cache, so it reflects the tree before any removal
        // below.
        var network = DeviceNetwork.Of(layout, _tree.Current.DeviceLinks);
        var lost = network.LostBy(NetworkKey.Of(row), device);
        foreach (var link in _tree.Current.SignalLinks.Where(link =>
                     link.Controller?.DbId == row.DbId && !kept.Contains(SignalKey.Of(link))))
        {
            // A failure here returns with earlier signal links already removed and the device
            // unchanged.
            if (!_store.Remove(link))
            {
                return false;
            }
        }

        // Device links are removed only after all signal links succeed, and the catalog device is
        // swapped only after both.
        if (!ProjectCascade.Of(_store).Remove(lost.Select(link => link.Row)).Run())
        {
            return false;
        }

        // Must come after the removals so that Network, read next, derives from the updated rows.
        row.CatalogObject = device;
        _store.Save(row);
        _followers.Follow(network, Network);
        return true;
    }

    private static HashSet<SignalKey> KeysOf(PortFill<DeviceConnection>? fill) =>
        fill?.Signals.Select(signal => signal.Key).ToHashSet() ?? new HashSet<SignalKey>();

    /// <summary>
    /// The project rows, the unit id and the slot id a link end names.
    /// </summary>
    private static (DbAsuCabinetDevice? Device, DbAsuNodeInstance? Node, int UnitId, int SlotId)
        RowsOf(ProjectTree tree, LinkEnd end)
    {
        var key = end.Device;
        // A zero id means that end has no row of that kind; the unit id passes through as it
        // stands.
        return (key.DeviceId == 0
                ? null
                : tree.Devices.FirstOrDefault(device => device.DbId == key.DeviceId),
            key.NodeId == 0
                ? null
                : tree.Nodes.FirstOrDefault(node => node.DbId == key.NodeId),
            key.UnitId,
            end.SlotId);
    }
}
