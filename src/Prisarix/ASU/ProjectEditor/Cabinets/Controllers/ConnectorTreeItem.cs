/*
 * Shows one controller connector as a tree row nested under its module's row. Its link end is
 * looked up in the joins' slot links by the connector's train id. Its properties pair the
 * connector with the host's port label, and context menus come from the shared command menu.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Prisarix.ASU.Core.ProjectModel.Links;
using Prisarix.ASU.ProjectEditor.Cabinets.Links;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Wiring.Modules;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.ASU.ProjectEditor.Cabinets.Controllers;

/// <summary>
/// Connector point on a controller in the cabinet panorama tree.
/// </summary>
public sealed class ConnectorTreeItem : ItemComposite, ILinkEndRow
{
    private readonly Connector _connector;
    private readonly ConnectorJoins _joins;
    private readonly CommandMenu _menu;

    public ConnectorTreeItem(Connector connector, TreeRowKey moduleKey, ConnectorJoins joins, CommandMenu menu)
    {
        ArgumentNullException.ThrowIfNull(joins);
        ArgumentNullException.ThrowIfNull(menu);

        _connector = connector;
        _joins = joins;
        _menu = menu;

        // The key is built from the module key, which is also the parent, so the row nests under
        // its module.
        Key = CabinetRowKeys.OnConnector(moduleKey, connector);
        ParentKey = moduleKey;
    }

    public override CwColor TextColor => this.CabinetTextColor(base.TextColor);

    public TreeRowKey Key { get; }

    public TreeRowKey? ParentKey { get; }

    /// <summary>
    /// The end of links at the connector's slot of the device, or null when the device shows no such slot.
    /// </summary>
    public LinkEnd? LinkEnd => _joins.Links.EndAt(_connector.Connection.TrainId);

    /// <summary>
    /// A new properties object is built on each call.
    /// </summary>
    public object CreateProperties() => new ConnectorProperties(_connector, _joins.Host.PortLabel);

    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly) => _menu.Of(this, isReadOnly);

    public override IEnumerable<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, List<IItem> selectedObjects)
    {
        ArgumentNullException.ThrowIfNull(selectedObjects);

        // ToImmutableArray copies the selection, so later edits to the list don't reach the menu.
        return _menu.Of(selectedObjects.ToImmutableArray(), isReadOnly);
    }
}
