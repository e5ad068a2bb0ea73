/*
 * Handles floor nodes in the tree projection but gives them no item of their own, and no contour
 * items, since the base default is empty.
 */
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.Common.Guard;
using Prisarix.Utils;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.TreeProjection.Handlers;

[Component]
internal sealed class FloorTreeItemCreator : TreeItemCreator<FloorNode>
{
    protected override IItemComposite? CreateNodeItem(FloorNode node)
    {
        ThrowIf.Argument.IsNull(node);
        return null;
    }
}
