using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.ASU.Core.ProjectModel.Links;
using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Cabinets.Controllers;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Cabinets.Links;

/// <summary>
/// The end of a device‑to‑device link as it appears under the slot it is plugged into.
/// </summary>
public sealed class DeviceLinkTreeItem : Item, ICableLineRow, IProjectRow, IDisconnectableRow
{
    private readonly LinkSide _side;
    private readonly RowServices _services;
    private readonly Func<RowCable, CableFields> _cableFieldsOf;

    public override string Text => TitleOf(_side);

    /// <summary>
    /// The icon is borrowed from the far device when it is a tree item itself, so the row looks
    /// like what it leads to; otherwise no icon.
    /// </summary>
    public override IEnumerable<Enum> Images => _side.There.Device is IItem item ? item.Images : Array.Empty<Enum>();

    /// <summary>
    /// Both ends of one link share the link's key and differ only by which end they stand at, so
    /// the other end's row is found through OtherEnd.
    /// </summary>
    public TreeRowKey Key => LinkRowKeys.Of(_side.Link.Row, _side.Here.Key);

    public TreeRowKey? ParentKey { get; }

    public TreeRowKey? OtherEnd => LinkRowKeys.Of(_side.Link.Row, _side.There.Key);

    public CableLineKey? CableLine => CableLineKey.OfPort(_side.Head);

    public CableSpanKey? CableSpan => CableSpanKey.OfLink(_side.Link.Row);

    /// <summary>
    /// Every link end may be taken down; the link is removed as a whole, so both ends go at once.
    /// </summary>
    public bool CanDisconnect => true;

    public DeviceLinkTreeItem(LinkSide side, TreeRowKey slotKey, RowServices services, Func<RowCable, CableFields> cableFieldsOf)
    {
        ArgumentNullException.ThrowIfNull(side);
        ArgumentNullException.ThrowIfNull(services);
        ArgumentNullException.ThrowIfNull(cableFieldsOf);

        _side = side;
        ParentKey = slotKey;
        _services = services;
        _cableFieldsOf = cableFieldsOf;
    }

    /// <summary>
    /// The title shown in the tree and on the slot: the other device, and which of its
    /// slots the far end of the link is plugged into.
    /// </summary>
    public static string TitleOf(LinkSide side)
    {
        ArgumentNullException.ThrowIfNull(side);

        // The slot part is empty when the far device shows no slot with the far end's id; the
        // device title and colon are still shown.
        return $"{side.There.Title()}: {side.OtherSlot?.Label}";
    }

    /// <summary>
    /// Only the side that owns the cable line passes it on; the other passes just the span, so the
    /// line is not shown as belonging to both ends.
    /// </summary>
    public object CreateProperties() => new DeviceLinkProperties(_side, _cableFieldsOf(new RowCable(_side.OwnsLine ? CableLine : null, CableSpan)));

    /// <summary>
    /// Takes the link down through the model's device links.
    /// </summary>
    public bool Disconnect() => _services.Model.DeviceLinks.Unlink(_side.Link.Row);

    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly) => _services.Menu.Of(this, isReadOnly);

    /// <summary>
    /// Menus for a multi-row selection are built over an immutable copy, so later changes to the
    /// caller's list do not reach it.
    /// </summary>
    public override IEnumerable<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, List<IItem> selectedObjects)
    {
        ArgumentNullException.ThrowIfNull(selectedObjects);

        return _services.Menu.Of(selectedObjects.ToImmutableArray(), isReadOnly);
    }
}
