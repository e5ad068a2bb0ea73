/*
 * Tree view model for a building node: it passes the node's short display name, the building
 * image, the id as text and its contour names to the base, and keeps the numeric id as BuildingId.
 */
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Rules;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.TreeProjection.ViewModels;

internal class AreaHierarchyBuildingViewModel : AreaHierarchyNodeViewModel
{
    public AreaHierarchyBuildingViewModel(BuildingNode node)
        : base(node, node.GetShortDisplayName(), Prisarix.CAE.Images.Building, node.Id.ToString(), GetNamesList(node.PhysicalContours))
    {
        Guard.ThrowIf.Argument.IsNull(node, nameof(node));
        BuildingId = node.Id;
    }

    public int BuildingId { get; }
}
