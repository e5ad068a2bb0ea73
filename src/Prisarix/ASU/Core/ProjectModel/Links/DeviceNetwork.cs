/*
 * Builds an immutable network of cabinet devices and the schematic links between them, then
 * answers queries on it. Of gathers the devices from the layout and keys them. It keeps only links
 * whose two ends sit on different known devices with compatible kinds and slots. The constructor
 * then indexes those links by each end. Pairs and Pair propose new connections between two ends.
 * HeadOf picks the controlling end of a link, and LostBy finds the links that a replacement
 * catalog device could no longer keep.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Kinds;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Wiring.Links;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using ArgumentGuard = Prisarix.Common.Guard.ThrowIf.Argument;

namespace Prisarix.ASU.Core.ProjectModel.Links;

/// <summary>
/// Сеть приборов схемы: контроллеры узлов корпуса и шкафов, а также
/// контроллеры проекта в шкафах. Из связей схемы выбираются те, обе
/// оконечности которых относятся к приборам сети и подходят друг другу.
/// </summary>
public sealed partial class DeviceNetwork
{
    /// <summary>
    /// Lookup by key. When several devices share a key, only the first one collected is stored
    /// here, while Devices keeps them all.
    /// </summary>
    private readonly ConstantDictionary<NetworkKey, NetworkDevice> _devices;
    /// <summary>
    /// Links touching each end, in Links order. Each link is listed under both of its ends.
    /// </summary>
    private readonly ConstantDictionary<LinkEnd, ImmutableArray<NetworkLink>> _linksAt;

    /// <summary>Приборы сети в порядке их сбора.</summary>
    public ImmutableArray<NetworkDevice> Devices { get; }

    /// <summary>Связи схемы, оба прибора которых относятся к сети, в порядке их ввода.</summary>
    public ImmutableArray<NetworkLink> Links { get; }

    /// <summary>
    /// Private, so only Of builds a network, and the end index below covers only links that passed
    /// Counts.
    /// </summary>
    private DeviceNetwork(
        ImmutableArray<NetworkDevice> devices,
        ConstantDictionary<NetworkKey, NetworkDevice> byKey,
        ImmutableArray<NetworkLink> links)
    {
        Devices = devices;
        Links = links;
        _devices = byKey;

        var builder = ConstantDictionary.CreateBuilder<LinkEnd, ImmutableArray<NetworkLink>>();
        // Each link yields two entries, one per end. Grouping by end gives a distinct key per
        // group, so TryAdd never meets a duplicate. Because Counts drops links whose ends share a
        // device, a link never appears twice in one group.
        foreach (var group in links
                     .SelectMany(link => new[] { (First: link.First, link), (First: link.Second, link) })
                     .GroupBy(entry => entry.First))
        {
            builder.TryAdd(group.Key, group.Select(entry => entry.link).ToImmutableArray());
        }

        _linksAt = builder.MoveToConstant();
    }

    /// <summary>
    /// Строит сеть схемы из её раскладки и связей. Раскладка задаёт
    /// приборы, а связи обходятся по порядку ввода.
    /// </summary>
    public static DeviceNetwork Of(
        CabinetLayout layout,
        ImmutableArray<DbAsuDeviceLink> links)
    {
        ArgumentGuard.IsNull(layout);

        // Order is the black box's outward node controllers first, then, for each cabinet, its
        // outward node controllers followed by its project controllers.
        var devices = FacingOut(layout.BlackBox.NodeControllers)
            .Select(NetworkDevice.Of)
            .Concat(layout.Cabinets.SelectMany(contents =>
                FacingOut(contents.NodeControllers)
                    .Select(NetworkDevice.Of)
                    .Concat(contents.ProjectControllers.Select(NetworkDevice.Of))))
            .ToImmutableArray();

        var byKeyBuilder = ConstantDictionary.CreateBuilder<NetworkKey, NetworkDevice>();
        foreach (var device in devices)
        {
            // TryAdd keeps the first device seen for a repeated key.
            byKeyBuilder.TryAdd(device.Key, device);
        }

        var keyed = byKeyBuilder.MoveToConstant();
        // Links are sorted by DbId before filtering, so Links follows DbId order; for example,
        // input ids 7 and 3 come out as 3, 7.
        var counted = links
            .OrderBy(link => link.DbId)
            .Select(link => new NetworkLink(link))
            .Where(link => Counts(link, keyed))
            .ToImmutableArray();

        return new DeviceNetwork(devices, keyed, counted);
    }

    /// <summary>Связи, подключённые к приборам, обозначенным данным ключом.</summary>
    public ImmutableArray<NetworkLink> LinksOf(NetworkKey device) =>
        Links.Where(link => link.First.Device == device || link.Second.Device == device).ToImmutableArray();

    /// <summary>Конец связи, выведенный на управляющий разъём.</summary>
    public LinkEnd HeadOf(NetworkLink link)
    {
        ArgumentGuard.IsNull(link);

        // The first end wins unless the second end is a port and either the first is not a port or
        // the second carries more links. For example, two ports with 1 and 3 links give Second,
        // and equal counts give First.
        return !IsPort(link.Second) || (IsPort(link.First) && Count(link.Second) <= Count(link.First))
            ? link.First
            : link.Second;
    }

    /// <summary>Соединяет два конца, если это допускают их разъёмы.</summary>
    public LinkPair? Pair(LinkEnd from, LinkEnd to)
    {
        var pairs = Pairs(from, to);
        // Takes the best-ranked variant, the one whose ends carry the fewest links, or returns
        // null when nothing fits.
        return pairs.IsEmpty ? null : pairs[0];
    }

    /// <summary>
    /// Варианты соединения двух концов с учётом свободных разъёмов.
    /// Варианты доступны тогда, когда устройства, владеющие концами,
    /// относятся к сети и их виды допускают связь.
    /// </summary>
    public ImmutableArray<LinkPair> Pairs(LinkEnd from, LinkEnd to)
    {
        // Linking a device to itself is never offered, matching Counts.
        if (from.Device == to.Device)
        {
            return ImmutableArray<LinkPair>.Empty;
        }

        var source = Find(from.Device);
        var target = Find(to.Device);
        // Both devices must be in the network and have a kind, and the source kind must link with
        // the target kind. The pattern also proves source and target non-null for the code below.
        if (source?.Kind is not { } kind || target?.Kind is not { } otherKind || !kind.LinksWith(otherKind))
        {
            return ImmutableArray<LinkPair>.Empty;
        }

        // A slot id of 0 on either end means any open slot of that device.
        var targetSlots = OpenSlots(target, to.SlotId);
        // Forms every source/target open-slot combination whose connections pair, then drops
        // combinations already joined. It ranks by links already at both ends, then by how many of
        // the two slots are occupied. The stable sort keeps source-slot order on ties.
        return OpenSlots(source, from.SlotId)
            .SelectMany(first => targetSlots
                .Where(second => DeviceSlots.Pair(first.Connection, second.Connection))
                .Select(second => new LinkPair(new LinkEnd(source.Key, first.Id), new LinkEnd(target.Key, second.Id))))
            .Where(ends => !Joins(ends.First, ends.Second))
            .OrderBy(ends => Taken(ends.First) + Taken(ends.Second))
            .ThenBy(ends => Occupied(source, ends.First) + Occupied(target, ends.Second))
            .ToImmutableArray();
    }

    /// <summary>
    /// Связи устройства, оконечности которых не удовлетворяют изменённому
    /// типу прибора или его разъёмам: после смены прибора такие связи
    /// нельзя оставить.
    /// </summary>
    public ImmutableArray<NetworkLink> LostBy(NetworkKey device, IDbObject catalogDevice)
    {
        // The new catalog device supplies the kind and slots for this device's end, while the far
        // end keeps its present device.
        var kind = CabinetDeviceKind.For(catalogDevice);
        var slots = DeviceSlots.Of(catalogDevice);
        return LinksOf(device)
            .Where(link =>
            {
                var end = link.EndAt(device);
                var other = link.OtherThan(device);
                var otherDevice = Find(other.Device);
                // A link is lost when the far device is not in the network, when the new device
                // has no slot whose TrainId equals the end's slot id, or when kinds or connections
                // do not fit.
                return !Fit(kind, slots.FirstOrDefault(slot => slot.TrainId == end.SlotId),
                    otherDevice?.Kind, otherDevice?.Slot(other.SlotId)?.Connection);
            })
            .ToImmutableArray();
    }

    private static bool Counts(NetworkLink link, ConstantDictionary<NetworkKey, NetworkDevice> devices)
    {
        // A link from a device to itself never counts.
        if (link.First.Device == link.Second.Device)
        {
            return false;
        }

        return devices.TryGetValue(link.First.Device, out var first)
               && devices.TryGetValue(link.Second.Device, out var second)
               && Fit(first.Kind, first.Slot(link.First.SlotId)?.Connection,
                   second.Kind, second.Slot(link.Second.SlotId)?.Connection);
    }

    /// <summary>
    /// Returns false as soon as any kind or slot is null; otherwise both the kind check and the
    /// connection check must pass.
    /// </summary>
    private static bool Fit(
        CabinetDeviceKind? kind,
        DbOpsTrainKitItem? slot,
        CabinetDeviceKind? otherKind,
        DbOpsTrainKitItem? otherSlot) =>
        kind is not null && otherKind is not null && kind.LinksWith(otherKind) && slot is not null
        && otherSlot is not null && DeviceSlots.Pair(slot, otherSlot);

    /// <summary>
    /// Контроллеры узлов, не входящие в другие контроллеры того же узла.
    /// </summary>
    private static IEnumerable<NodeController> FacingOut(
        ImmutableArray<NodeController> controllers) =>
        controllers
            .GroupBy(controller => controller.Node.DbId)
            .SelectMany(node => node
                .Where(unit => !node.Any(other => Takes(other, unit))));

    /// <summary>
    /// A slot that is not found counts as unoccupied.
    /// </summary>
    private static int Occupied(NetworkDevice device, LinkEnd end) =>
        device.Slot(end.SlotId) is { IsOccupied: true } ? 1 : 0;

    /// <summary>
    /// If either controller has no kind, neither takes the other.
    /// </summary>
    private static bool Takes(NodeController host, NodeController unit)
    {
        var hostKind = CabinetDeviceKind.For(host.Device);
        var unitKind = CabinetDeviceKind.For(unit.Device);
        return hostKind is not null && unitKind is not null && hostKind.Takes(unitKind);
    }

    /// <summary>
    /// Slots that accept a single link stay open only while no link is at them; other slots stay
    /// open however many links they carry.
    /// </summary>
    private ImmutableArray<NetworkSlot> OpenSlots(NetworkDevice device, int slotId) =>
        device.Slots
            .Where(slot => (slotId == 0 || slot.Id == slotId)
                           && (!DeviceSlots.TakesOneLink(slot.Connection)
                               || Taken(new LinkEnd(device.Key, slot.Id)) == 0))
            .ToImmutableArray();

    /// <summary>
    /// Returns false when the device or the slot is not found.
    /// </summary>
    private bool IsPort(LinkEnd end)
    {
        return Find(end.Device)?.Slot(end.SlotId) is { IsPort: true };
    }

    private int Count(LinkEnd end)
    {
        return LinksAt(end.Device, end.SlotId).Length;
    }

    /// <summary>
    /// Returns true when a link at the first end already reaches the second end, so Pairs never
    /// offers a duplicate link.
    /// </summary>
    private bool Joins(LinkEnd first, LinkEnd second)
    {
        return LinksAt(first.Device, first.SlotId).Any(link => link.OtherThan(first.Device) == second);
    }
}
