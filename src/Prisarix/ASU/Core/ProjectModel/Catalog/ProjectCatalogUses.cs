using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Catalog;

/// <summary>
/// Сколько строк проекта ссылается на запись каталога. Читает текущий снимок <see cref="ProjectTreeCache"/>.
/// </summary>
public sealed class ProjectCatalogUses
{
    private readonly ProjectTreeCache _tree;

    internal ProjectCatalogUses(ProjectTreeCache tree)
    {
        Guard.ThrowIf.Argument.IsNull(tree);

        _tree = tree;
    }

    /// <summary>
    /// Подсчитывает строки, которые ссылаются на <paramref name="record"/> прямо или косвенно.
    /// Косвенная ссылка означает, что запись указана не в самой строке, а в связанной с ней строке
    /// другой таблицы, например у кабельной линии, а засчитывается устройство или узел на ее конце.
    /// </summary>
    public CatalogUse Of(IDbObject record)
    {
        Guard.ThrowIf.Argument.IsNull(record);
        // All lookups in one call read a single snapshot, so the counts stay consistent even if
        // the cache is refreshed meanwhile.
        var tree = _tree.Current;
        // Sets of ids merge duplicates, so a node reached through its template, an action and a
        // part is counted once.
        var nodes = tree.Nodes.Where(node => node.Template.IsSameRecord(record) || Refers(node, record))
            .Select(node => node.DbId)
            .Concat(IdsOf(tree.SignalActions.Where(action => Refers(action, record)).Select(action => action.Node)))
            .Concat(IdsOf(tree.NodeParts.Where(part => Refers(part, record)).Select(part => part.Node)))
            .ToHashSet();
        var cabinets = tree.Cabinets.Where(cabinet => Refers(cabinet, record))
            .Select(cabinet => cabinet.DbId)
            .Concat(IdsOf(tree.Placements.Where(placement => Refers(placement, record))
                .Select(placement => placement.Cabinet)))
            .ToHashSet();
        var devices = tree.Devices.Where(device => Refers(device, record)).Select(device => device.DbId).ToHashSet();
        foreach (var cableLine in tree.CableLines.Where(line => Refers(line, record)))
        {
            var link = cableLine.Link;
            // The link row is looked up by id in the same snapshot; if it is absent, only the
            // line's own device or node can be credited.
            var linkRow = link == null ? null : tree.DeviceLinks.FirstOrDefault(other => other.DbId == link.DbId);
            // A cable line credits exactly one end: the device if any, otherwise the node, never
            // both.
            if ((cableLine.Device ?? linkRow?.FirstDevice) is { } device)
            {
                devices.Add(device.DbId);
                continue;
            }

            if ((cableLine.Node ?? linkRow?.FirstNode) is { } node)
            {
                nodes.Add(node.DbId);
            }
        }

        // Results are rebuilt from the snapshot's own lists, so they keep the tree order and
        // contain only rows that still exist in it.
        return new CatalogUse(
            tree.Nodes.Where(node => nodes.Contains(node.DbId)).ToImmutableArray(),
            tree.Cabinets.Where(cabinet => cabinets.Contains(cabinet.DbId)).ToImmutableArray(),
            tree.Devices.Where(device => devices.Contains(device.DbId)).ToImmutableArray());
    }

    private static bool Refers(ICatalogReference row, IDbIdProvider record) => row.CatalogObject.IsSameRecord(record);

    /// <summary>
    /// OfType drops null ends, such as an action or placement with no node or cabinet.
    /// </summary>
    private static IEnumerable<int> IdsOf(IEnumerable<IDbIdProvider> rows) => rows.OfType<IDbIdProvider>().Select(row => row.DbId);
}
