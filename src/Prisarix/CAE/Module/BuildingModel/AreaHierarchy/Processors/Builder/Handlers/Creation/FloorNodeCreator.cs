/*
 * Creates one floor node for each pair of building index and floor number found on floor contours.
 * Contours are grouped by building first, then by floor inside each building, both in ascending
 * order.
 */
using System.Linq;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.Builder.Handlers.Creation;

/// <summary>
/// Обработчик создающий в иерархии узлы с информацией о этаже.
/// </summary>
/// <seealso cref="INodeCreator" />
[Component]
internal sealed class FloorNodeCreator : INodeCreator
{
    /// <inheritdoc />
    public void CreateNodes(AreaHierarchyBuildContext context)
    {
        Guard.ThrowIf.Argument.IsNull(context, nameof(context));

        var buildingGroups = HierarchyBuilderHelper.GroupAndOrderById(
            context.AllContours.OfType<IBuildingModelFloorContour>(),
            static contour => contour.BuildingIndex);

        foreach (var buildingGroup in buildingGroups)
        {
            var floorGroups = HierarchyBuilderHelper.GroupAndOrderById(
                buildingGroup,
                static contour => contour.RoomFloor);

            foreach (var floorGroup in floorGroups)
            {
                // The id combines both keys, so equal floor numbers in different buildings stay
                // separate. For example, contours (1,2), (1,1), (1,2) give FloorId(1,1) with one
                // contour and FloorId(1,2) with two.
                var floorId = new FloorId(buildingGroup.Key, floorGroup.Key);
                context.AddNode(new FloorNode(floorId, floorGroup));
            }
        }
    }
}
