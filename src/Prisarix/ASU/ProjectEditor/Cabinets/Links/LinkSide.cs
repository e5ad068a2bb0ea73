using System;
using Prisarix.ASU.Core.ProjectModel.Links;
using Prisarix.ObjectLib.ASU.Db.Wiring.Links;

namespace Prisarix.ASU.ProjectEditor.Cabinets.Links;

/// <summary>
/// One end of a link, given with the device it is plugged into and the one it goes to.
/// </summary>
public sealed class LinkSide
{
    /// <summary>
    /// Head may be either end; it is not checked against Here or There.
    /// </summary>
    public LinkSide(NetworkLink link, NetworkDevice here, NetworkDevice there, LinkEnd head)
    {
        ArgumentNullException.ThrowIfNull(link);
        ArgumentNullException.ThrowIfNull(here);
        ArgumentNullException.ThrowIfNull(there);

        Link = link;
        Here = here;
        There = there;
        Head = head;
    }

    public NetworkLink Link { get; }

    /// <summary>
    /// The device whose side of the link this is.
    /// </summary>
    public NetworkDevice Here { get; }

    /// <summary>
    /// The other end of the link, which is what this end is plugged in to.
    /// </summary>
    public NetworkDevice There { get; }

    /// <summary>
    /// The end of the link whose port heads its cable line.
    /// </summary>
    public LinkEnd Head { get; }

    /// <summary>
    /// The slot of <see cref="Here"/> this link is plugged into.
    /// </summary>
    public NetworkSlot? Slot => Here.Slot(Link.EndAt(Here.Key).SlotId);

    /// <summary>
    /// The slot of <see cref="There"/> the other end is plugged into.
    /// </summary>
    public NetworkSlot? OtherSlot => There.Slot(Link.OtherThan(Here.Key).SlotId);

    /// <summary>
    /// Whether the link's cable line is owned: the device at the head end shows a slot
    /// there, and that slot takes only one link.
    /// </summary>
    public bool OwnsLine =>
        (Head.Device == Here.Key ? Here : There).Slot(Head.SlotId) is { Connection: var connection } &&
        DeviceSlots.TakesOneLink(connection);
}
