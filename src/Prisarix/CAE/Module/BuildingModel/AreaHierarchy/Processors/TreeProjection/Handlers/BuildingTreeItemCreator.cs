/*
 * Builds the tree items for building nodes: a node item chosen by how many physical contours the
 * building has, plus one child item per contour.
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
internal sealed class BuildingTreeItemCreator : TreeItemCreator<BuildingNode>
{
    protected override IItemComposite? CreateNodeItem(BuildingNode node)
    {
        ThrowIf.Argument.IsNull(node);

        // No contours gives no item at all. Exactly one gives the single-contour view model, which
        // reads PhysicalContours[0]. Two or more, say 3, give the general building view model.
        return node.PhysicalContours.Count switch
               {
                   0 => null,
                   1 => new AreaHierarchySingleContourBuildingViewModel(node),
                   _ => new AreaHierarchyBuildingViewModel(node)
               };
    }

    protected override IEnumerable<IItemComposite> CreateContourItems(BuildingNode node)
    {
        ThrowIf.Argument.IsNull(node);

        foreach (var contour in node.PhysicalContours)
        {
            yield return CreateContourItem(contour, () => HierarchyDisplayNames.GetContourDisplayName(node, contour));
        }
    }
}
