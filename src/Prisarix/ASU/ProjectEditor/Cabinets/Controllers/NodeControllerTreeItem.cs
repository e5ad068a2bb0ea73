/*
 * Shows a controller that a node keeps in a cabinet as a tree row whose parent key is supplied by
 * the caller. The link end is taken from the slot links' device at construction. Signals, load and
 * overload state come from the NodeController. The row always carries the read-only cabinet image.
 * It offers no device or mounted node to move, only its node to place.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Arrangement;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Links;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.ProjectEditor.Cabinets.Links;
using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.ASU.ProjectEditor.Cabinets.Controllers;

/// <summary>A controller a node keeps in a cabinet, read off the node's
/// unit. Its device is the end of the links drawn to it.</summary>
public sealed class NodeControllerTreeItem :
    ItemComposite, IArrangedRow, ISignalRow, ILinkEndRow,
    IControllerSourceRow
{
    private readonly NodeController _controller;
    private readonly TreeRowKey _parentKey;
    private readonly AsuProjectModel _model;
    private readonly ICableDialogs _dialogs;
    private readonly CommandMenu _menu;

    public NodeControllerTreeItem(
        NodeController controller,
        TreeRowKey parentKey,
        CabinetRowServices services,
        SlotLinks links)
    {
        Guard.ThrowIf.Argument.IsNull(controller);
        Guard.ThrowIf.Argument.IsNull(services);
        Guard.ThrowIf.Argument.IsNull(links);
        _controller = controller;
        _parentKey = parentKey;
        _model = services.Rows.Model;
        _dialogs = services.CableDialogs;
        _menu = services.Rows.Menu;
        // Only the Device end of the slot links is kept; the SlotLinks object itself is not held.
        LinkEnd = links.Device;
    }

    public override string Text =>
        ControllerDisplayExtensions.Title(_controller) +
        " (" + _controller.Load() + ")";

    /// <summary>
    /// Overload takes precedence; otherwise the cabinet text-colour helper decides, starting from
    /// the base colour.
    /// </summary>
    public override CwColor TextColor =>
        _controller.Fill.IsOverloaded
            ? CwColors.DarkRed
            : this.CabinetTextColor(base.TextColor);

    /// <summary>
    /// A device that is not an IItem contributes no images, but the read-only cabinet image is
    /// appended in every case.
    /// </summary>
    public override IEnumerable<Enum> Images =>
        ((_controller.Device as IItem)?.Images ??
            Array.Empty<Enum>())
            .Append(CabinetImages.ReadOnly);

    public TreeRowKey Key => CabinetRowKeys.Of(_controller);

    public TreeRowKey? ParentKey => _parentKey;

    /// <summary>
    /// The arrangement key pairs node and unit, so ordering follows the node's unit rather than a
    /// cabinet-device row.
    /// </summary>
    public ArrangedKey? Arranged =>
        ArrangedKey.Of(_controller.Node, _controller.Unit);

    public LinkEnd? LinkEnd { get; }

    public ImmutableArray<DeviceConnection> Signals =>
        _controller.Signals;

    /// <summary>The node the controller belongs to.</summary>
    public DbAsuNodeInstance NodeToPlace => _controller.Node;

    public object CreateProperties() =>
        new NodeControllerProperties(_controller, _model, _dialogs);

    public override List<ContextMenuCommandItem> GetMenuItems(
        bool isReadOnly) =>
            _menu.Of(this, isReadOnly);

    /// <summary>
    /// With several rows selected, the menu is built for the whole selection as an immutable copy;
    /// a null list throws before the copy.
    /// </summary>
    public override IEnumerable<ContextMenuCommandItem> GetMenuItems(
        bool isReadOnly,
        List<IItem> selectedObjects)
    {
        Guard.ThrowIf.Argument.IsNull(selectedObjects);
        return _menu.Of(
            selectedObjects.ToImmutableArray(),
            isReadOnly);
    }

    /// <inheritdoc/>
    DbAsuCabinetDevice? IControllerSourceRow.DeviceToMove => null;

    /// <inheritdoc/>
    DbAsuNodeInstance? IControllerSourceRow.MountedToPlace => null;

    /// <inheritdoc/>
    ImmutableArray<DeviceConnection> ISignalRow.SignalsToMove => ImmutableArray<DeviceConnection>.Empty;

    /// <inheritdoc/>
    ImmutableArray<NodeDevice> ISignalRow.Devices => NodeDevices.Of(((ISignalRow)this).Signals);

    /// <inheritdoc/>
    DeviceConnection? ISignalRow.Signal => null;
}
