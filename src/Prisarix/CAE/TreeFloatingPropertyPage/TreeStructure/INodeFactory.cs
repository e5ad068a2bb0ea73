using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.CAE.TreeFloatingPropertyPage.TreeStructure;

/// <summary>
/// Makes the grouping nodes of the floating property page tree, one node a territory, zone,
/// building, floor or room, so that items of the same place share their nodes.
/// </summary>
internal interface INodeFactory
{
    /// <summary> The node of <paramref name="territory"/>. </summary>
    TerritoryNode GetTerritory(IBimTerritoryAreaContour territory);

    /// <summary> The node of <paramref name="zone"/>. </summary>
    ZoneNode GetZone(IBimZoneAreaContour zone);

    /// <summary> The node of the building of <paramref name="contour"/>; null when its number is negative. </summary>
    BuildingNode GetBuilding(IBimBuildingAreaContour contour);

    /// <summary> The node of the building numbered <paramref name="buildingIndex"/>. </summary>
    BuildingNode GetBuilding(int buildingIndex);

    /// <summary> The node of the floor <paramref name="floor"/> of <paramref name="building"/>. </summary>
    FloorNode GetFloor(BuildingNode building, int floor);

    /// <summary> The node of the room named <paramref name="room"/> on <paramref name="floor"/>. </summary>
    RoomNode GetRoom(IFloorNode floor, string room);

    /// <summary> The node of the items of <paramref name="building"/> that lie on no floor. </summary>
    NoFloorNode GetNoFloor(BuildingNode building);

    /// <summary> The node of the items that lie on no floor of any building. </summary>
    NoFloorNode GetGlobalNoFloor();

    /// <summary> The node of the items that lie in no contour. </summary>
    NoContourNode GetNoContour();
}
