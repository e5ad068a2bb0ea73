/*
 * Adds one building node per distinct building id, taken from building area contours. It then adds
 * building nodes with no contours for building indexes that occur only on floor contours. As a
 * result, every floor's building index has a building node, which FloorExplicitParentProvider
 * needs, since it throws when a floor's building is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.Builder.Handlers.Creation;

/// <summary>
/// Обработчик создающий в иерархии узлы с информацией о здании.
/// </summary>
/// <seealso cref="INodeCreator" />
[Component]
internal sealed class BuildingNodeCreator : INodeCreator
{
    /// <inheritdoc />
    public void CreateNodes(AreaHierarchyBuildContext context)
    {
        Guard.ThrowIf.Argument.IsNull(context, nameof(context));

        var buildingGroups = HierarchyBuilderHelper.GroupAndOrderById(
            context.AllContours.OfType<IBimBuildingAreaContour>(),
            static contour => contour.Id);

        // Tracks ids that already have a node, so the second pass does not create a duplicate
        // building.
        var createdBuildingIds = new HashSet<int>();

        foreach (var buildingGroup in buildingGroups)
        {
            createdBuildingIds.Add(buildingGroup.Key);
            context.AddNode(new BuildingNode(buildingGroup.Key, buildingGroup));
        }

        // Example: building contours with ids 1, 1, 3 and floor contours with indexes 2 and 3 give
        // nodes 1 (two contours) and 3, then node 2 with no contours.
        var floorBuildingIds = context.AllContours
            .OfType<IBuildingModelFloorContour>()
            .Select(static contour => contour.BuildingIndex)
            .Distinct()
            .OrderBy(static id => id);

        foreach (var floorBuildingId in floorBuildingIds)
        {
            if (!createdBuildingIds.Contains(floorBuildingId))
            {
                context.AddNode(new BuildingNode(floorBuildingId, Array.Empty<IBimBuildingAreaContour>()));
            }
        }
    }
}
