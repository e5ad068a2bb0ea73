/*
 * Resolves a row reference to the building of a plan level. It finds the tree element, takes the
 * building territory above it, numbers that building by its place among buildings in the system
 * order, and names the element when it sits inside the building rather than being it.
 */
using Prisarix.ASU.Core.ProjectModel.Systems;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Model;
using static Guard.ThrowIf;

namespace Prisarix.ASU.Core.ProjectModel.Spatial;

/// <summary>
/// Здания слоя по элементам дерева проекта.
/// </summary>
internal sealed class AsuLevelBuildings : ILevelBuildings
{
    private readonly ProjectSystems _systems;
    private readonly ProjectTerritories _territories;

    public AsuLevelBuildings(ProjectSystems systems, ProjectTerritories territories)
    {
        Argument.IsNull(systems);
        Argument.IsNull(territories);

        _systems = systems;
        _territories = territories;
    }

    /// <summary>
    /// Находит здание слоя.
    /// </summary>
    /// <param name="building">Строка ссылкой.</param>
    /// <returns>Здание, или <b>null</b> если строка не отсылает в здание.</returns>
    public LevelBuilding Of(RowRef building)
    {
        var element = _territories.ElementOf(building);
        // Unknown rows and elements of any kind other than Building give null.
        if (element is null || element.Kind != SystemElementKind.Building)
            return null;

        var territory = _territories.BuildingOf(element);
        // Order is 1-based and counts the buildings met in ElementsInOrder before the territory:
        // with two buildings ahead of it, the order is 3.
        var order = 1;
        foreach (var other in _systems.ElementsInOrder)
        {
            if (other.DbId == territory.DbId)
                break;
            if (_territories.IsBuilding(other))
                order++;
        }

        // When the element is the territory itself, the nested title is empty.
        var nested = element.DbId == territory.DbId ? string.Empty : _systems.TitleOf(element);
        return new LevelBuilding(order, _systems.TitleOf(territory), nested) { Origin = _territories.OriginOf(territory) };
    }
}
