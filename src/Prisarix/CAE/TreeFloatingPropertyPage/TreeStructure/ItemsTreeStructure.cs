/*
 * Arranges a flat sequence of items into a display tree of territories, zones, buildings, floors
 * and rooms. The constructor builds an area hierarchy from the net, then passes each item through
 * a fixed chain of placement strategies in AddItem, and the first strategy that claims an item
 * ends the chain. Nodes come from a NodeFactory that caches them by key, so items sharing a
 * building, floor or room land under the same node instance. Top-level nodes are collected in a
 * set and copied into Roots once every item is placed.
 */
using System.Collections.Generic;
using System.Linq;
using Guard;
using Prisarix.Acad;
using Prisarix.CAE.Module.BuildingModel.TerritoryServices;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.TreeFloatingPropertyPage.TreeStructure;

public sealed class ItemsTreeStructure
{
    private readonly AreaHierarchyModel _hierarchyModel;
    /// <summary>
    /// Holds the top-level nodes. The factory returns the same instance for the same key, so the
    /// set keeps each root once however many items reach it.
    /// </summary>
    private readonly HashSet<Studio.Tree.Item> _roots = [];

    private readonly INodeFactory _nodeFactory;
    private readonly IItemPlacementResolver _placementResolver;

    /// <summary>
    /// Filled only at the end of the constructor, so it reflects the items passed in and nothing
    /// added afterwards.
    /// </summary>
    public List<Studio.Tree.Item> Roots { get; } = [];

    public ItemsTreeStructure(IEnumerable<ITreeFloatingPpItem> items, IAcadNet net)
    {
        ThrowIf.Argument.IsNull(net, nameof(net));
        ThrowIf.Argument.IsNull(items, nameof(items));

        _nodeFactory = new NodeFactory();
        var treeBuilder = new AreaHierarchyBuilder(net);
        // The hierarchy model and the resolver must exist before the loop, since every placement
        // strategy reads them.
        _hierarchyModel = treeBuilder.Build();
        _placementResolver = new ItemPlacementResolver(_hierarchyModel);

        foreach (var item in items)
        {
            AddItem(item);
        }

        Roots.AddRange(_roots);
    }

    /// <summary>
    /// Strategies run in a fixed order: territory, standalone zone, standalone building, building
    /// index, then the no-floor fallback. An item that matches a territory is never considered for
    /// a standalone zone or building.
    /// </summary>
    private void AddItem(ITreeFloatingPpItem item)
    {
        if (TryHandleTerritories(item))
        {
            return;
        }

        if (TryHandleStandaloneZones(item))
        {
            return;
        }

        if (TryHandleStandaloneBuildings(item))
        {
            return;
        }

        if (TryHandleBuildingFirst(item))
        {
            return;
        }

        TryAddWithoutFloor(item);
    }

    /// <summary>
    /// Uses the first territory the item belongs to. Within it the item sinks to the deepest
    /// matching zone, then into a matching building if there is one. Returns true even when no zone
    /// or building matches, which leaves the item directly under the territory node.
    /// </summary>
    private bool TryHandleTerritories(ITreeFloatingPpItem item)
    {
        foreach (var territoryEntry in _hierarchyModel.TerritoryEntries)
        {
            if (!_placementResolver.BelongsToTerritory(item, territoryEntry.Territory))
            {
                continue;
            }

            var territoryNode = _nodeFactory.GetTerritory(territoryEntry.Territory);
            AddRootOnce(territoryNode);
            var parent = DescendZones(item, territoryNode, territoryEntry.ZoneEntries);
            AttachBuildingChain(item, parent, territoryEntry.Buildings);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Follows the same shape as the territory path, but starts from zones that sit outside any
    /// territory.
    /// </summary>
    private bool TryHandleStandaloneZones(ITreeFloatingPpItem item)
    {
        foreach (var zoneEntry in _hierarchyModel.StandaloneZoneEntries)
        {
            if (!_placementResolver.BelongsToZone(item, zoneEntry.Zone))
            {
                continue;
            }

            var zoneNode = _nodeFactory.GetZone(zoneEntry.Zone);
            AddRootOnce(zoneNode);
            var parent = DescendZones(item, zoneNode, zoneEntry.ZoneEntries);
            AttachBuildingChain(item, parent, zoneEntry.Buildings);
            return true;
        }

        return false;
    }

    private bool TryHandleStandaloneBuildings(ITreeFloatingPpItem item)
    {
        foreach (var buildingEntry in _hierarchyModel.StandaloneBuildings)
        {
            if (!_placementResolver.BelongsToBuilding(item, buildingEntry.Building))
            {
                continue;
            }

            var buildingNode = _nodeFactory.GetBuilding(buildingEntry.Building);
            if (buildingNode == null)
            {
                return true;
            }

            AddRootOnce(buildingNode);
            InsertInsideBuilding(item, buildingNode, buildingEntry);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Reached when no area contour claimed the item, and places it by the building index it
    /// carries. A null or negative index yields false; the int overload of GetBuilding does not
    /// reject negatives, so this check keeps them out. The standalone entry is null when no
    /// standalone building has that Id, which sends the item to the fallback inside
    /// InsertInsideBuilding.
    /// </summary>
    private bool TryHandleBuildingFirst(ITreeFloatingPpItem item)
    {
        var buildingIndex = ResolveBuildingIndex(item);
        if (buildingIndex == null || buildingIndex < 0)
        {
            return false;
        }

        var buildingNode = _nodeFactory.GetBuilding(buildingIndex.Value);
        AddRootOnce(buildingNode);
        var standaloneBuilding = _hierarchyModel.StandaloneBuildings.FirstOrDefault(b => b.Building.Id == buildingIndex);
        InsertInsideBuilding(item, buildingNode, standaloneBuilding);
        return true;
    }

    /// <summary>
    /// Prefers the building area contour's Id, then the floor's building index, then the room's.
    /// For example, no building contour, floor index 3 and room index 7 give 3.
    /// </summary>
    private int? ResolveBuildingIndex(ITreeFloatingPpItem item)
    {
        var buildingAreaIndex = item.BuildingAreaContour?.Id;
        var floorIndex = item.FloorContour?.BuildingIndex;
        var roomIndex = item.RoomContour?.BuildingIndex;
        return buildingAreaIndex ?? floorIndex ?? roomIndex;
    }

    /// <summary>
    /// Items with none of the three contours go to the shared no-context root. The rest go under
    /// the shared no-floor root, grouped by room name when one is set.
    /// </summary>
    private void TryAddWithoutFloor(ITreeFloatingPpItem item)
    {
        if (item.BuildingAreaContour == null && item.FloorContour == null && item.RoomContour == null)
        {
            AddNoContext(item);
            return;
        }

        var buildingIndex = ResolveBuildingIndex(item);
        if (buildingIndex != null && buildingIndex >= 0)
        {
            var buildingNode = _nodeFactory.GetBuilding(buildingIndex.Value);
            AddRootOnce(buildingNode);
            var standaloneBuilding = _hierarchyModel.StandaloneBuildings.FirstOrDefault(b => b.Building.Id == buildingIndex);
            InsertInsideBuilding(item, buildingNode, standaloneBuilding);
            return;
        }

        var noFloorNode = _nodeFactory.GetGlobalNoFloor();
        AddRootOnce(noFloorNode);
        InsertInsideNoFloor(item, noFloorNode);
    }

    private void InsertInsideNoFloor(ITreeFloatingPpItem item, IFloorNode noFloorNode)
    {
        var roomName = item.RoomContour?.RoomName;
        // A blank or whitespace room name keeps the item directly on the no-floor node.
        if (string.IsNullOrWhiteSpace(roomName))
        {
            noFloorNode.Children.Add(item);
            return;
        }

        var roomNode = _nodeFactory.GetRoom(noFloorNode, roomName);
        roomNode.Children.Add(item);
    }

    private void AddNoContext(ITreeFloatingPpItem item)
    {
        var noContourNode = _nodeFactory.GetNoContour();
        AddRootOnce(noContourNode);
        noContourNode.Children.Add(item);
    }

    /// <summary>
    /// Recursively follows the first matching zone at each level and returns the deepest match. For
    /// example, a territory holding zone A with sub-zone A1, both containing the item, yields A1's
    /// node, with A placed under the territory and A1 under A. If nothing matches at a level, the
    /// node passed in is returned.
    /// </summary>
    private ItemComposite DescendZones(
        ITreeFloatingPpItem item,
        ItemComposite parent,
        IEnumerable<ZoneEntry> zones)
    {
        foreach (var zoneEntry in zones)
        {
            if (!_placementResolver.BelongsToZone(item, zoneEntry.Zone))
            {
                continue;
            }

            var zoneNode = _nodeFactory.GetZone(zoneEntry.Zone);
            // Zone nodes are cached, so a second item in the same zone would attach the node twice
            // without this check.
            AttachChildOnce(parent, zoneNode);
            return DescendZones(item, zoneNode, zoneEntry.ZoneEntries);
        }

        return parent;
    }

    /// <summary>
    /// Tries the building entries listed under the parent first, then asks the resolver for a
    /// building. If neither yields a node, the item sits directly under the parent.
    /// </summary>
    private void AttachBuildingChain(ITreeFloatingPpItem item, ItemComposite parent, IEnumerable<BuildingEntry> buildings)
    {
        foreach (var buildingEntry in buildings)
        {
            var building = buildingEntry.Building;
            if (!_placementResolver.BelongsToBuilding(item, building))
            {
                continue;
            }

            var buildingNode = _nodeFactory.GetBuilding(building);
            if (buildingNode == null)
            {
                return;
            }

            AttachChildOnce(parent, buildingNode);
            InsertInsideBuilding(item, buildingNode, buildingEntry);
            return;
        }

        var building2 = _placementResolver.ResolveBuilding(item);
        if (building2 != null)
        {
            var buildingNode = _nodeFactory.GetBuilding(building2);
            if (buildingNode != null)
            {
                AttachChildOnce(parent, buildingNode);
                // Passing a null entry makes TryInsertModelFirst decline, so placement goes
                // through InsertFallback.
                InsertInsideBuilding(item, buildingNode, null);
                return;
            }
        }

        parent.Children.Add(item);
    }

    private void InsertInsideBuilding(
        ITreeFloatingPpItem item,
        BuildingNode buildingNode,
        BuildingEntry? buildingEntry)
    {
        // Items with no floor or room contour are building-level and hang directly under the
        // building.
        if (IsBuildingOnly(item))
        {
            buildingNode.Children.Add(item);
            return;
        }

        if (TryInsertModelFirst(item, buildingNode, buildingEntry))
        {
            return;
        }

        InsertFallback(item, buildingNode);
    }

    private bool IsBuildingOnly(ITreeFloatingPpItem item)
    {
        return item.FloorContour == null && item.RoomContour == null;
    }

    /// <summary>
    /// Places the item on a floor the hierarchy model knows about. It declines when there is no
    /// model entry, no floor number on the item, or no model floor with that number, for example
    /// item floor 4 in a building whose model lists floors 1 to 3.
    /// </summary>
    private bool TryInsertModelFirst(
        ITreeFloatingPpItem item,
        BuildingNode buildingNode,
        BuildingEntry? buildingEntry)
    {
        var floorNumber = item.FloorContour?.RoomFloor;
        if (buildingEntry == null || floorNumber == null)
        {
            return false;
        }

        var floorEntry = buildingEntry.Floors.FirstOrDefault(f => f.Floor.RoomFloor == floorNumber);
        if (floorEntry == null)
        {
            return false;
        }

        // GetFloor attaches a new floor node to the building when it creates it, so no
        // AttachChildOnce is needed here.
        var floorNode = _nodeFactory.GetFloor(buildingNode, floorEntry.Floor.RoomFloor);
        InsertRoomFromModel(item, floorEntry, floorNode);

        return true;
    }

    private void InsertRoomFromModel(
        ITreeFloatingPpItem item,
        FloorEntry floorEntry,
        ItemComposite floor)
    {
        var roomName = item.RoomContour?.RoomName;
        // A floor that is found but has no room name keeps the item directly on the floor node.
        if (floor is not IFloorNode floorNode || string.IsNullOrWhiteSpace(roomName))
        {
            floor.Children.Add(item);
            return;
        }

        // The model lookup matches the name exactly. Either branch asks the factory for a room by
        // that name, so a room missing from the model still gets its own node.
        var room = floorEntry.Rooms.FirstOrDefault(r => r.RoomName == roomName);
        var roomNode = room != null
            ? _nodeFactory.GetRoom(floorNode, room.RoomName)
            : _nodeFactory.GetRoom(floorNode, roomName);
        roomNode.Children.Add(item);
    }

    /// <summary>
    /// A floor number selects or creates that floor; without one, the item goes to the building's
    /// own no-floor node. A room node is used only when the resolver confirms the item belongs to
    /// that room; otherwise the item stays on the floor.
    /// </summary>
    private void InsertFallback(ITreeFloatingPpItem item, BuildingNode buildingNode)
    {
        var floorNumber = item.FloorContour?.RoomFloor;
        Studio.Tree.ItemComposite floor = floorNumber != null
            ? _nodeFactory.GetFloor(buildingNode, floorNumber.Value)
            : _nodeFactory.GetNoFloor(buildingNode);

        var roomName = item.RoomContour?.RoomName;
        if (floor is IFloorNode && !string.IsNullOrWhiteSpace(roomName) && _placementResolver.BelongsToRoom(item, roomName))
        {
            floor = _nodeFactory.GetRoom((IFloorNode)floor, roomName);
        }

        floor.Children.Add(item);
    }

    private void AddRootOnce(Studio.Tree.Item item)
    {
        _roots.Add(item);
    }

    internal static void AttachChildOnce(ItemComposite parent, Studio.Tree.Item child)
    {
        // Stops a cached node from being added to the same parent again when later items reach it.
        if (!parent.Children.Contains(child))
        {
            parent.Children.Add(child);
        }
    }
}
