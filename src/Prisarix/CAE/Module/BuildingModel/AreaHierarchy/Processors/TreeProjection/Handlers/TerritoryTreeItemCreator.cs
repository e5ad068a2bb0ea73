/*
 * Builds tree items for territory nodes the same way as for buildings: the count of physical
 * contours picks no item, a single-contour item or the general territory item.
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
internal sealed class TerritoryTreeItemCreator : TreeItemCreator<TerritoryNode>
{
    protected override IItemComposite? CreateNodeItem(TerritoryNode node)
    {
        ThrowIf.Argument.IsNull(node);

        return node.PhysicalContours.Count switch
               {
                   0 => null,
                   1 => new AreaHierarchySingleContourTerritoryViewModel(node),
                   _ => new AreaHierarchyTerritoryViewModel(node)
               };
    }

    protected override IEnumerable<IItemComposite> CreateContourItems(TerritoryNode node)
    {
        ThrowIf.Argument.IsNull(node);

        // This is an iterator, so the null check above runs only when the sequence is first
        // enumerated. The public wrapper in the base class checks as soon as it is called.
        foreach (var contour in node.PhysicalContours)
        {
            yield return CreateContourItem(contour, () => HierarchyDisplayNames.GetContourDisplayName(node, contour));
        }
    }
}
