/*
 * Zone node item built from the zone's short display name, the zone image, its id and the joined
 * names of its physical contours.
 */
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Rules;
using Prisarix.Common.Guard;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.TreeProjection.ViewModels;

internal class AreaHierarchyZoneViewModel : AreaHierarchyNodeViewModel
{
    public AreaHierarchyZoneViewModel(ZoneNode node) : base(node, HierarchyDisplayNames.GetShortDisplayName(node), Prisarix.CAE.Images.BimZone, node.Id, GetNamesList(node.PhysicalContours))
    {
        ThrowIf.Argument.IsNull(node);
    }
}
