using System.Collections.Immutable;
using System.Linq;
using Prisarix.Studio.Tree;
using Prisarix.ASU.Core.ProjectModel.Nodes;
using Prisarix.ASU.ProjectEditor.Nodes;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.ProjectEditor.Systems;

/// <summary>
/// Строит строки дерева вкладки «Системы»: «Структура проекта» (система, подсистемы и вложенные
/// узлы) с раскрытием вниз до устройств. Всегда строится заново.
/// </summary>
internal sealed class SystemTreeRows
{
    private readonly NodeRowServices _services;
    private readonly NodeDeviceRowFactory _deviceRows;

    private SystemTreeRows(NodeRowServices services, NodeDeviceRowFactory deviceRows)
    {
        _services = services;
        _deviceRows = deviceRows;
    }

    /// <summary>
    /// Строки дерева: без <paramref name="part"/> каждая система структуры, иначе
    /// только <paramref name="part"/> с его составом.
    /// </summary>
    public static ImmutableArray<IItem> Of(
        NodeRowServices services, DbAsuSystemElement? part, NodeDeviceRowFactory deviceRows)
    {
        Guard.ThrowIf.Argument.IsNull(services, nameof(services));
        Guard.ThrowIf.Argument.IsNull(deviceRows, nameof(deviceRows));
        var rows = new SystemTreeRows(services, deviceRows);
        // With no part every structure root becomes a row; with a part only that element and its
        // contents are built, even if it is not a root.
        return (part == null ? services.Rows.Model.Systems.Roots : ImmutableArray.Create(part))
            .Select(rows.ElementRow).ToImmutableArray<IItem>();
    }

    /// <summary>Строка системы или подсистемы с ее составом: подсистемами, узлами и отдельными устройствами.</summary>
    private SystemElementTreeItem ElementRow(DbAsuSystemElement element)
    {
        var item = new SystemElementTreeItem(element, _services.Rows);
        // Subsystems are added before the element's nodes, so they come first among its children.
        foreach (var subsystem in _services.Rows.Model.Systems.ChildrenOf(element))
            item.Children.Add(ElementRow(subsystem));
        foreach (var node in _services.Rows.Model.Nodes.NodesOf(element))
        {
            // A node that refers to the catalog is shown as one standalone device row without
            // children; any other node gets a node row with its devices.
            if (CatalogReferences.RefersToCatalog(node))
                item.Children.Add(new StandaloneDeviceTreeItem(node, _services));
            else
                item.Children.Add(NodeRow(node));
        }
        return item;
    }

    /// <summary>
    /// Строка узла с его устройствами, по строке на устройство.
    /// </summary>
    private NodeInstanceTreeItem NodeRow(DbAsuNodeInstance node)
    {
        var item = new NodeInstanceTreeItem(node, _services);
        // One child row per unit, in the order node.Units() yields them; a node without units
        // gives a row with no children.
        foreach (var unit in node.Units())
            item.Children.Add(new NodeDeviceTreeItem(node, unit, _deviceRows, _services.Rows));
        return item;
    }
}
