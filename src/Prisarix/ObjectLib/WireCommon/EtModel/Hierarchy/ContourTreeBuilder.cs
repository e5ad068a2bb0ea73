/*
 * Builds and caches a tree of building, floor and room contour items. Building and floor nodes are
 * created on demand by index, and the existing room item is reused for a contour that already has
 * one. An empty floor removes itself from its building, and an empty building is removed from
 * Buildings through its ChildrenEmpty event, which is unsubscribed once the building leaves the
 * collection.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.WireCommon.EtModel.Hierarchy;

public sealed class ContourTreeBuilder
{
    private readonly EventHandler _buildingFloorEmpty;
    private readonly EtModelNet _modelNet;
    
    /// <summary>
    /// Flat registry of every room item created here, used both to look items up by contour and to
    /// free them.
    /// </summary>
    private readonly List<RoomContourItem> _roomContourItems = new();
    
    internal ItemList<BuildingItem> Buildings { get; } = new();
    
    #region CONSTRUCTOR

    internal ContourTreeBuilder(EtModelNet modelNet)
    {
        Guard.ThrowIf.Argument.IsNull(modelNet);

        _modelNet = modelNet;

        // The delegate is stored once so that the same instance is added in GetBuildingItem and
        // removed in the collection handler.
        _buildingFloorEmpty = OnBuildingItemChildrenEmpty;
        Buildings.CollectionChanged += OnBuildingItemsCollectionChanged;
    }

    #endregion

    public IEnumerable<RoomContourItem> GetAllRoomItems()
    {
        return _roomContourItems;
    }
    
    internal RoomContourItem CreateRoomContourItem(RoomContour room)
    {
        if (room == null)
        {
            // A null room yields an unbuilt item that is neither placed in the tree nor
            // registered.
            return new RoomContourItem(null);
        }

        return GetRoomItem(room);
    }

    internal BuildingItem GetBuildingItem(int buildingIndex)
    {
        foreach (var item in Buildings)
        {
            if (item.BuildingIndex == buildingIndex)
            {
                return item;
            }
        }
        var buildingItem = new BuildingItem(buildingIndex);
        Buildings.Add(buildingItem);
        buildingItem.ChildrenEmpty += _buildingFloorEmpty!;
        return buildingItem;
    }

    internal FloorItem GetFloorItem(int buildingIndex, int floorIndex)
    {
        var buildingItem = GetBuildingItem(buildingIndex);
        return GetFloorItem(buildingItem, floorIndex);
    }
    
    internal FloorItem GetFloorItem(BuildingItem building, int floorIndex)
    {
        foreach (var item in building.Children)
        {
            // Floors are matched by Name, which FloorItem sets to the index as text, so floor 2
            // matches Name "2".
            if (item is FloorItem floorItem && floorItem.Name == floorIndex.ToString())
            {
                return floorItem;
            }
        }

        var item_ = new FloorItem(floorIndex);
        building.Children.Add(item_);
        return item_;
    }

    public void ClearBuildings()
    {
        // Room items are freed before the lists are cleared, so their handlers are detached while
        // the items are still reachable.
        Free();
        
        _roomContourItems.Clear();

        Buildings.Clear();
    }

    private RoomContourItem GetRoomItem(IRoomContour room)
    {
        // The floor and its building are resolved, or created, before the lookup, so they exist
        // even when an existing room item is reused.
        var floor = GetFloorItem(room.BuildingIndex, room.RoomFloor);

        foreach (var item in _roomContourItems)
        {
            // The match is by reference to the contour object.
            if (item.RoomContour == room)
                return item;
        }

        var roomItem = new RoomContourItem(room)
        {
            EtModelNet = _modelNet,
            ContourTreeBuilder = this
        };

        roomItem.Build();
        floor.Children.Add(roomItem);

        _roomContourItems.Add(roomItem);

        return roomItem;
    }

    #region HANDLERS

    private void OnBuildingItemChildrenEmpty(
        object? sender,
        EventArgs e)
    {
        if (sender is not BuildingItem buildingItem)
            return;

        Buildings.Remove(buildingItem);
    }
    
    private void OnBuildingItemsCollectionChanged(
        object? sender,
        ItemCollectionChangeEventArgs e)
    {
        if (e.Action == ItemCollectionChangeAction.Remove)
        {
            if (e.Element is BuildingItem buildingItem)
            {
                buildingItem.ChildrenEmpty -= _buildingFloorEmpty;
            }
        }
    }

    #endregion

    public void Free()
    {
        foreach (var roomItem in _roomContourItems)
        {
            roomItem.Free();
        }
    }
}
