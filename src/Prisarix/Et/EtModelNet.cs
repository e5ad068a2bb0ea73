/*
 * Extends the model with building, floor and room items. Buildings and floors are found by index
 * or created on demand, and rooms are cached and placed under the floor their contour names. Each
 * created building is subscribed to ChildrenEmpty, so it is removed from Buildings when its last
 * floor goes. That removal in turn unsubscribes the handler through the Buildings change event.
 * The room item lists keep every tracked item so FreeRoomEvents can release them, and
 * FreeNodeEvents also releases every node of the base tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Studio.Tree;

namespace Prisarix.Et
{
    internal sealed class EtModelNet : EtModel
    {
        public ItemList<BuildingItem> Buildings { get; } = new();

        /// <summary>
        /// A single delegate instance is kept and used both to subscribe buildings and to
        /// unsubscribe them.
        /// </summary>
        private readonly EventHandler _buildingFloorEmpty;

        private readonly List<RoomSlaveItem> _roomSlaveItems = new();
        private readonly List<RoomSlavePortItem> _roomSlavePortItems = new();
        private readonly List<RoomContourItem> _roomContourItems = new();

        public EtModelNet(IAcadNet acadNet)
            : base(acadNet)
        {
            _buildingFloorEmpty = OnBuildingItemChildrenEmpty;
            // Only removals matter here: they detach the ChildrenEmpty handler from the removed
            // building.
            Buildings.CollectionChanged += OnBuildingItemsCollectionChanged;
        }

        public ShowObjectsOnPlanDelegate? ShowObjectsOnPlan { get; set; }

        public RoomContourItem CreateRoomContourItem(RoomContour? room)
        {
            if (room == null)
            {
                // A null room gets an item that is not placed on any floor and is not tracked, so
                // FreeRoomEvents never releases it.
                return new RoomContourItem(null);
            }

            return GetRoomItem(room);
        }

        public RoomSlaveItem CreateRoomSlaveItem(IRoomSlave roomSlave)
        {
            // EtModelNet is assigned in the initializer, so it is already set when Build runs.
            var item = new RoomSlaveItem(roomSlave) {EtModelNet = this};
            // The item is recorded so FreeRoomEvents can release it later.
            _roomSlaveItems.Add(item);
            item.Build();
            return item;
        }

        public RoomSlavePortItem CreateRoomSlavePortItem(IAcadObject roomSlavePort)
        {
            var item = new RoomSlavePortItem(roomSlavePort);
            _roomSlavePortItems.Add(item);
            item.Build();
            return item;
        }

        /// <summary>
        /// Очистить события
        /// </summary>
        public void FreeNodeEvents()
        {
            foreach (var node in EtNodes)
            {
                node.FreeEvents();
            }

            FreeRoomEvents();
        }

        public void FreeRoomEvents()
        {
            foreach (var roomSlave in _roomSlaveItems)
            {
                roomSlave.Free();
            }

            foreach (var roomSlavePort in _roomSlavePortItems)
            {
                roomSlavePort.Free();
            }

            foreach (var room in _roomContourItems)
            {
                room.Free();
            }
        }

        /// <summary>
        /// Получить здание с индексом buildingIndex.
        /// </summary>
        /// <param name="buildingIndex">Индекс здания.</param>
        /// <returns>Эл. модели зданий.</returns>
        public BuildingItem GetBuildingItem(int buildingIndex)
        {
            // This is a linear search, and the first building with a matching index wins.
            foreach (var building in Buildings)
            {
                if (building.BuildingIndex == buildingIndex)
                {
                    return building;
                }
            }

            var enBuilding = new BuildingItem(buildingIndex);
            Buildings.Add(enBuilding);
            // A new building starts with no floors, and ChildrenEmpty fires only on a change to
            // its children. It therefore stays in Buildings until floors are added and later all
            // removed.
            enBuilding.ChildrenEmpty += _buildingFloorEmpty;
            return enBuilding;
        }

        /// <summary>
        /// Получить этаж с индексом floorIndex в здании с индексом buildingIndex.
        /// </summary>
        /// <param name="buildingIndex">Индекс здания.</param>
        /// <param name="floorIndex">Индекс этажа.</param>
        /// <returns>Эл. модель этажа.</returns>
        public FloorItem GetFloorItem(int buildingIndex, int floorIndex)
        {
            var buildingEtNode = GetBuildingItem(buildingIndex);
            return GetFloorItem(buildingEtNode, floorIndex);
        }

        /// <summary>
        /// Получить этаж с индексом floorIndex в здании с эл. моделью building.
        /// </summary>
        /// <param name="building">Эл. модели зданий.</param>
        /// <param name="floorIndex">Индекс этажа.</param>
        /// <returns>Эл. модель этажа.</returns>
        public FloorItem GetFloorItem(BuildingItem building, int floorIndex)
        {
            foreach (var floor in building.Floors!)
            {
                // Floors are matched by comparing Name with the index as text; floorIndex 2
                // matches a floor named "2".
                if (floor.Name == floorIndex.ToString())
                {
                    return floor;
                }
            }

            var floorItem = new FloorItem(floorIndex);
            // After this add the building has one floor, so its empty event is not raised.
            building.Floors.Add(floorItem);
            return floorItem;
        }

        public void ClearBuildings()
        {
            Buildings.Clear();
        }

        private void OnBuildingItemChildrenEmpty(object? sender, EventArgs e)
        {
            if (sender is not BuildingItem building)
            {
                return;
            }

            // Removing the building raises a Remove change on Buildings, which unsubscribes this
            // handler from it.
            Buildings.Remove(building);
        }

        private void OnBuildingItemsCollectionChanged(object? sender, ItemCollectionChangeEventArgs e)
        {
            if (e.Action == ItemCollectionChangeAction.Remove)
            {
                if (e.Element is BuildingItem building)
                {
                    building.ChildrenEmpty -= _buildingFloorEmpty;
                }
            }
        }

        private RoomContourItem GetRoomItem(RoomContour room)
        {
            // The floor is looked up, and created if needed, before the cache is searched, so a
            // cached room is still placed under an existing floor.
            var floor = GetFloorItem(room.BuildingIndex, room.RoomFloor);
            foreach (var roomItem in _roomContourItems)
            {
                if (roomItem.RoomContour == room)
                {
                    // A cached item gets its devices rebuilt and is added back if its floor does
                    // not already contain it, for example when that floor was just created.
                    roomItem.BuildDevices();
                    if (!floor.Rooms.Contains(roomItem))
                    {
                        floor.Rooms.Add(roomItem);
                    }

                    return roomItem;
                }
            }

            var item = new RoomContourItem(room) {EtModelNet = this};
            // A new item is built first, then placed on its floor and cached for later lookups and
            // for FreeRoomEvents.
            item.Build();
            floor.Rooms.Add(item);
            _roomContourItems.Add(item);
            return item;
        }
    }
}
