/*
 * Creates tree nodes on demand and caches each by a key, so repeated requests for the same
 * territory, zone, building, floor or room return one shared instance. Floor, no-floor and room
 * nodes are added to their parent's children when first created. Territory, zone, building and the
 * two global nodes are returned unattached, and the caller places them. Floor and room keys
 * include a building index derived from the parent building node.
 */
using System.Collections.Generic;
using Guard;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.TreeFloatingPropertyPage.TreeStructure;

internal sealed class NodeFactory : INodeFactory
{
    /// <summary>
    /// A room's identity is its building index, the floor's number (null for no-floor nodes) and
    /// its trimmed name.
    /// </summary>
    private readonly record struct RoomKey(int BuildingIndex, int? FloorIndex, string RoomName);

    private readonly Dictionary<IBimTerritoryAreaContour, TerritoryNode> _territories = [];
    private readonly Dictionary<IBimZoneAreaContour, ZoneNode> _zones = [];
    /// <summary>
    /// Shared by both GetBuilding overloads. A node first made from a bare index is therefore
    /// returned later for a contour with the same Id, and the other way round.
    /// </summary>
    private readonly Dictionary<int, BuildingNode> _buildings = [];
    private readonly Dictionary<(int BuildingIndex, int FloorIndex), FloorNode> _floors = [];
    private readonly Dictionary<int, NoFloorNode> _noFloors = [];
    private readonly Dictionary<RoomKey, RoomNode> _rooms = [];
    private NoFloorNode? _globalNoFloor;
    private NoContourNode? _noContour;

    public TerritoryNode GetTerritory(IBimTerritoryAreaContour territory)
    {
        if (_territories.TryGetValue(territory, out var node))
        {
            ThrowIf.Variable.IsNull(node, "node");
            return node;
        }

        node = new TerritoryNode(territory);
        _territories.Add(territory, node);
        return node;
    }

    public ZoneNode GetZone(IBimZoneAreaContour zone)
    {
        if (_zones.TryGetValue(zone, out var node))
        {
            ThrowIf.Variable.IsNull(node, "node");
            return node;
        }

        node = new ZoneNode(zone);
        _zones.Add(zone, node);
        return node;
    }

    public BuildingNode GetBuilding(IBimBuildingAreaContour contour)
    {
        var index = contour.Id;
        // A negative Id returns null and caches nothing; callers treat null as no building.
        if (index < 0)
        {
            return null;
        }

        if (_buildings.TryGetValue(index, out var node))
        {
            return node;
        }

        node = new BuildingNode(contour);
        _buildings.Add(index, node);
        return node;
    }

    public BuildingNode GetBuilding(int buildingIndex)
    {
        if (_buildings.TryGetValue(buildingIndex, out var node))
        {
            ThrowIf.Variable.IsNull(node, "node");
            return node;
        }

        node = new BuildingNode(buildingIndex);
        _buildings.Add(buildingIndex, node);
        return node;
    }

    public FloorNode GetFloor(BuildingNode building, int floor)
    {
        var buildingIndex = GetBuildingIndex(building);
        // For example, floor 2 of the building with Id 5 has the key (5, 2).
        var key = (buildingIndex, floor);

        if (_floors.TryGetValue(key, out var node))
        {
            ThrowIf.Variable.IsNull(node, "node");
            return node;
        }

        node = new FloorNode(floor);
        _floors.Add(key, node);
        building.Children.Add(node);
        return node;
    }

    public RoomNode GetRoom(IFloorNode floor, string room)
    {
        // Trimming makes " 101 " and "101" the same room, and a null name becomes empty.
        room = room?.Trim() ?? string.Empty;
        var buildingIndex = GetBuildingIndex(floor);
        var key = new RoomKey(buildingIndex, floor.Floor, room);

        if (_rooms.TryGetValue(key, out var node))
        {
            ThrowIf.Variable.IsNull(node, "node");
            return node;
        }

        node = new RoomNode(room);
        _rooms.Add(key, node);
        floor.Children.Add(node);
        return node;
    }

    public NoFloorNode GetNoFloor(BuildingNode building)
    {
        var buildingIndex = GetBuildingIndex(building);

        if (_noFloors.TryGetValue(buildingIndex, out var noFloorNode))
        {
            ThrowIf.Variable.IsNull(noFloorNode, "node");
            return noFloorNode;
        }

        noFloorNode = new NoFloorNode();
        _noFloors.Add(buildingIndex, noFloorNode);
        building.Children.Add(noFloorNode);
        return noFloorNode;
    }

    /// <summary>
    /// One instance per factory, never attached to a parent; callers add it as a root.
    /// </summary>
    public NoFloorNode GetGlobalNoFloor()
    {
        if (_globalNoFloor != null)
        {
            return _globalNoFloor;
        }

        _globalNoFloor = new NoFloorNode();
        return _globalNoFloor;
    }

    public NoContourNode GetNoContour()
    {
        if (_noContour != null)
        {
            return _noContour;
        }

        _noContour = new NoContourNode();
        return _noContour;
    }

    /// <summary>
    /// Uses the contour Id when present, else the legacy number, else -1.
    /// </summary>
    private int GetBuildingIndex(BuildingNode building)
    {
        if (building.Building != null)
        {
            return building.Building.Id;
        }

        return building.LegacyBuildingNumber ?? -1;
    }

    /// <summary>
    /// Returns -1 when the floor's parent is not a building node.
    /// </summary>
    private int GetBuildingIndex(IFloorNode floor)
    {
        if (floor.Parent is BuildingNode building)
        {
            return GetBuildingIndex(building);
        }

        return -1;
    }
}
