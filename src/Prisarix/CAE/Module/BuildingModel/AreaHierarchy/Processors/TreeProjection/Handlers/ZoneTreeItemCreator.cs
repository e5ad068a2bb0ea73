/*
 * Builds tree items for zone nodes: a node item picked by the number of physical contours, and one
 * contour item for each contour.
 */
using System.Collections.Generic;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.TreeProjection.ViewModels;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Rules;
using Prisarix.Common.Guard;
using Prisarix.Utils;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.TreeProjection.Handlers;

[Component]
internal sealed class ZoneTreeItemCreator : TreeItemCreator<ZoneNode>
{
    protected override IItemComposite? CreateNodeItem(ZoneNode node)
    {
        ThrowIf.Argument.IsNull(node);

        // With zero contours the zone gets no node item. The single-contour branch exists because
        // that view model reads PhysicalContours[0].
        return node.PhysicalContours.Count switch
               {
                   0 => null,
                   1 => new AreaHierarchySingleContourZoneViewModel(node),
                   _ => new AreaHierarchyZoneViewModel(node)
               };
    }

    protected override IEnumerable<IItemComposite> CreateContourItems(ZoneNode node)
    {
        ThrowIf.Argument.IsNull(node);

        foreach (var contour in node.PhysicalContours)
        {
            // The lambda captures the node and the contour, so the display name is looked up each
            // time the item's text is read.
            yield return CreateContourItem(contour, () => HierarchyDisplayNames.GetContourDisplayName(node, contour));
        }
    }
}
