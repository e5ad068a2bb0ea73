using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Links;
using Prisarix.ASU.ProjectEditor.Cabinets.Controllers;

namespace Prisarix.ASU.ProjectEditor.Cabinets.Links;

/// <summary>
/// The slots of a controller or tree device that a link is made at.
/// </summary>
public sealed class SlotLinks
{
    public static SlotLinks None { get; } = new(null, null);

    private readonly DeviceNetwork? _network;
    private readonly NetworkDevice? _device;

    private SlotLinks(DeviceNetwork? network, NetworkDevice? device)
    {
        _network = network;
        _device = device;
    }

    /// <summary>
    /// The end of a link that names the device rather than one of its slots —
    /// or <c>null</c> when there is no device at all.
    /// </summary>
    public LinkEnd? Device => _device is { } device ? new LinkEnd(device.Key, 0) : null;

    /// <summary>
    /// An unknown device gives None rather than an error, so callers can still ask it for empty
    /// results.
    /// </summary>
    public static SlotLinks Of(DeviceNetwork? network, NetworkKey device)
    {
        ArgumentNullException.ThrowIfNull(network);

        return network.Find(device) is { } found
            ? new SlotLinks(network, found)
            : None;
    }

    /// <summary>
    /// The link end for the slot with the given id.
    ///
    /// Nothing is returned when there is no device at all, or when the device has no
    /// slot with that id.
    /// </summary>
    public LinkEnd? EndAt(int slotId)
    {
        // The id is taken from the slot found, so an end is made only for a slot the device really
        // shows.
        return _device?.Slot(slotId) is { } slot
            ? new LinkEnd(_device.Key, slot.Id)
            : null;
    }

    /// <summary>
    /// The links made at the slot with the given id, each from the other end.
    /// </summary>
    public ImmutableArray<LinkSide> At(int slotId)
    {
        // None, and any set made without a device, yields no links.
        if (_network is not { } network || _device is not { } device)
        {
            return ImmutableArray<LinkSide>.Empty;
        }

        // A link whose far device is not in the network is dropped rather than shown with no
        // device.
        return network.LinksAt(device.Key, slotId)
            .SelectMany(link => network.Find(link.OtherThan(device.Key).Device) is { } there
                ? new[] { new LinkSide(link, device, there, network.HeadOf(link)) }
                : Enumerable.Empty<LinkSide>())
            .ToImmutableArray();
    }

    /// <summary>
    /// The titles of the links made at the slot with the given id — the title of the
    /// device at the far end of each one.
    /// </summary>
    public ImmutableArray<string> TitlesAt(int slotId) =>
        At(slotId).Select(side => side.There.Title()).ToImmutableArray();

    /// <summary>
    /// Every link made at any slot of this device.
    /// </summary>
    public ImmutableArray<LinkSide> All()
    {
        if (_device is not { } device)
        {
            return ImmutableArray<LinkSide>.Empty;
        }

        // Slots are walked in the device's order; a link made twice at this device, at two of its
        // slots, appears once for each.
        return device.Slots
            .SelectMany(slot => At(slot.Id))
            .ToImmutableArray();
    }
}
