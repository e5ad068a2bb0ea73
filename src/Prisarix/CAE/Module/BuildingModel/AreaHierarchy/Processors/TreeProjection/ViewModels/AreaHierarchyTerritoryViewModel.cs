/*
 * Territory node item with the territory image, the node's short display name as fixed text, and
 * its id and contour names as properties.
 */
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Rules;
using Prisarix.Common.Guard;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.TreeProjection.ViewModels;

internal class AreaHierarchyTerritoryViewModel : AreaHierarchyNodeViewModel
{
    public AreaHierarchyTerritoryViewModel(AreaHierarchy.Models.TerritoryNode node) : base(node, HierarchyDisplayNames.GetShortDisplayName(node), Prisarix.CAE.Images.Territory, node.Id, GetNamesList(node.PhysicalContours))
    {
        ThrowIf.Argument.IsNull(node);
    }
}
