using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Module.BuildingModel.TerritoryServices;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.CAE.TreeFloatingPropertyPage;
using Prisarix.CAE.TreeFloatingPropertyPage.TreeStructure;
using Prisarix.Extensions;
using static Prisarix.Studio.CollectionUtills;
using Prisarix.Studio.Tree;
using JetBrains.Annotations;

namespace Prisarix.ObjectLib.WireCommon.EtModel.Hierarchy;

/// <summary>
/// Строит каталог КС «Локализация лифтов» от корня проданной модели территории.
/// </summary>
internal sealed class AreaHierarchyUiBuilder
{
    /// <summary>
    /// Вложенный тип для ключа этажа.
    /// </summary>
    private readonly record struct FloorKey(int BuildingIndex, int FloorIndex)
    {
        /// <summary>
        /// Вложенное свойство для <see cref="BuildingIndex" />.
        /// </summary>
        public int BuildingIndex { get; init; } = BuildingIndex;

        /// <summary>
        /// Вложенное свойство для <see cref="FloorIndex" />.
        /// </summary>
        public int FloorIndex { get; init; } = FloorIndex;

        /// <summary>
        /// Метод вложенного типа <see cref="ToString()" />.
        /// </summary>
        /// <returns>Результат выполнения метода вложенного типа.</returns>
        public override string ToString()
        {
            return
                $"{nameof(FloorKey)} {{ BuildingIndex = {BuildingIndex.ToString()}, FloorIndex = {FloorIndex.ToString()} }}";
        }
    }

    /// <summary>
    /// Поле типа <see cref="EtModelNet" />.
    /// </summary>
    private readonly EtModelNet _etModelNet;

    /// <summary>
    /// Поле типа <see cref="IItemPlacementResolver" />.
    /// </summary>
    private readonly IItemPlacementResolver _itemPlacementResolver;
    
    /// <summary>
    /// Коллекция устройств, уже размещённых в дереве.
    /// </summary>
    private readonly HashSet<IRoomSlave> _attachedDevices = [];

    /// <summary>
    /// Коллекция устройств, ещё не размещённых в дереве.
    /// </summary>
    private readonly Dictionary<IRoomSlave, ContourSlaveItem> _pendingDevices = [];
    
    /// <summary>
    /// Все устройства модели.
    /// </summary>
    private readonly Dictionary<IRoomSlave, ContourSlaveItem> _allDevices = [];

    /// <summary>
    /// Коллекция контуров помещений, уже размещённых в дереве.
    /// </summary>
    private readonly HashSet<IRoomContour> _attachedRooms = [];

    /// <summary>
    /// Коллекция созданных элементов помещений.
    /// </summary>
    private readonly HashSet<IRoomContour> _createdRooms = [];

    /// <summary>
    /// Коллекция этажей, созданных за время построения дерева.
    /// </summary>
    private readonly Dictionary<FloorKey, FloorItem> _floors = [];
    
    /// <summary>
    /// Контуры этажей, размещённые в дереве КС.
    /// </summary>
    private readonly HashSet<IBuildingModelFloorContour> _attachedFloorContours = [];

    /// <summary>
    /// Кэш узлов зданий, уже созданных в текущем построении каталога КС.
    /// </summary>
    private readonly Dictionary<int, BuildingItem> _buildingCache = new();

    /// <summary>
    /// Номера зданий, уже размещённых в дереве КС.
    /// </summary>
    private readonly HashSet<int> _attachedBuildings = [];

    /// <summary>
    /// Строит элемент КС от корня проданной модели территории.
    /// </summary>
    /// <param name="etModelNet">Модель сборки ЭТ.</param>
    /// <param name="itemPlacementResolver">
    /// Резолвер принадлежности контуров каталогу территории, зоны, здания или этажа.
    /// </param>
    public AreaHierarchyUiBuilder(EtModelNet etModelNet, IItemPlacementResolver itemPlacementResolver)
    {
        // Both dependencies are required; every build step uses them.
        Guard.ThrowIf.Argument.IsNull(itemPlacementResolver);
        Guard.ThrowIf.Argument.IsNull(etModelNet);
        _etModelNet = etModelNet;
        _itemPlacementResolver = itemPlacementResolver;
    }

    /// <summary>
    /// Строит корневые элементы дерева КС из кэша проданной модели территории.
    /// </summary>
    /// <param name="model">Кэшированная иерархия проданной модели территории.</param>
    /// <returns>Коллекция корневых контурных элементов дерева «Локализация лифтов».</returns>
    public IReadOnlyList<Item> Build(AreaHierarchyModel model)
    {
        // The model supplies the contoured roots; nodes not reachable from it are picked up by the
        // later passes.
        Guard.ThrowIf.Argument.IsNull(model);

        var roots = new List<Item>();
        CollectAllDevices();

        foreach (var territory in model.TerritoryEntries)
            roots.Add(BuildTerritory(territory));

        foreach (var zone in model.StandaloneZoneEntries)
            roots.Add(BuildZone(zone));

        foreach (var building in model.StandaloneBuildings)
            roots.Add(BuildBuilding(building));

        // Runs after every contoured branch, so buildings already built from their outlines are in
        // _attachedBuildings and _buildingCache. Index-only buildings then reuse those nodes
        // instead of producing a second root.
        BuildBuildingsWithoutContours(roots);
        // Must stay last. Orphans are whatever the earlier passes left in _attachedRooms, _floors
        // and the device pool.
        AttachOrphans(roots);
        return roots;
    }

    /// <summary>
    /// Collects all devices from model.
    /// </summary>
    private void CollectAllDevices()
    {
        // Only equipment nodes are collected; these items are the single instances reused by the
        // pool.
        var devices = _etModelNet.AcadNet.Nodes.OfType<IRoomSlave>()
            .Where(RoomSlavesService.IsEquipment)
            .ToList();

        foreach (var device in devices)
        {
            // The same node can appear more than once in the node list; only the first gets an
            // item.
            if (_allDevices.ContainsKey(device))
                continue;

            _allDevices[device] = _etModelNet.CreateSlaveItem(device);
        }
    }

    /// <summary>
    /// Строит узел «Сайт» дерева КС.
    /// </summary>
    /// <param name="territory">Сайт проданной модели.</param>
    /// <returns>Узел КС со всеми потомками в иерархии Сайт → Зона → Территория → Здание → Этаж → Помещение.</returns>
    private TerritoryItem BuildTerritory(TerritoryEntry territory)
    {
        var territoryItem = new TerritoryItem(territory.Territory);
        CollectDevicesFromContour(territory.Territory);

        foreach (var zone in territory.ZoneEntries)
            territoryItem.Children.Add(BuildZone(zone));

        foreach (var building in territory.Buildings)
            territoryItem.Children.Add(BuildBuilding(building));

        // Runs after zones and buildings have been built. Devices are pooled by contour and taken
        // by the deepest node first, so the territory only gets what its children left.
        AttachTerritoryDevices(territoryItem);
        return territoryItem;
    }

    /// <summary>
    /// Строит узел «Зона» дерева КС.
    /// </summary>
    /// <param name="zone">Зона проданной модели.</param>
    /// <returns>Узел КС со вложенными зонами и зданиями.</returns>
    private ZoneItem BuildZone(ZoneEntry zone)
    {
        var zoneItem = new ZoneItem(zone.Zone);
        CollectDevicesFromContour(zone.Zone);

        foreach (var childZone in zone.ZoneEntries)
            zoneItem.Children.Add(BuildZone(childZone));

        foreach (var building in zone.Buildings)
            zoneItem.Children.Add(BuildBuilding(building));

        // Runs after child zones and buildings, so the zone only gets devices that no deeper node
        // claimed.
        AttachZoneDevices(zoneItem);
        return zoneItem;
    }

    /// <summary>
    /// Строит узел «Здание» дерева КС.
    /// </summary>
    /// <param name="buildingEntry">Ветка здания из 3D-модели.</param>
    /// <returns>Узел КС со вложенными этажами и помещениями.</returns>
    private BuildingItem BuildBuilding(BuildingEntry buildingEntry)
    {
        var building = buildingEntry.Building;
        var buildingItem = GetOrCreateBuilding(building.Id);
        CollectDevicesFromContour(building);

        foreach (var floorEntry in buildingEntry.Floors)
        {
            // The floor outline is recorded as placed, so AttachOrphanFloors does not put it at
            // the root as well.
            var floorItem = GetOrCreateAttachedFloor(buildingItem, floorEntry.Floor);

            // Сначала помещения текущего этажа.
            foreach (var room in floorEntry.Rooms)
            {
                if (!TryCreateRoomItem(room, out var roomItem))
                    continue;

                roomItem.Build();
                AttachRoomToFloor(floorItem, roomItem);

                CollectDevicesFromContour(room);
                AttachRoomDevicesToHierarchy(roomItem);
            }

            // Runs after this floor's rooms. A device that matches both a room and its floor stays
            // in the room.
            AttachFloorDevices(floorItem, buildingItem.BuildingIndex);
        }

        // Runs after all floors, so the building only gets devices that no floor or room claimed.
        AttachBuildingDevices(buildingItem);
        // Marks the building index as placed. LinkFloorsAndRoomsByBuildingIndex then adds its
        // extra rooms and floors to this node without adding it to the roots again.
        _attachedBuildings.Add(building.Id);
        return buildingItem;
    }

    /// <summary>
    /// Возвращает узел здания по уникальному номеру, создавая при необходимости.
    /// </summary>
    /// <param name="buildingIndex">Уникальный порядковый номер здания.</param>
    /// <returns>Узел здания дерева «Локализация лифтов».</returns>
    private BuildingItem GetOrCreateBuilding(int buildingIndex)
    {
        if (_buildingCache.TryGetValue(buildingIndex, out var existing))
        {
            // Cache values are never null; this guards that rule.
            Guard.ThrowIf.Variable.IsNull(existing);
            return existing;
        }

        // Cached by index, so contoured and index-only passes share one node per building.
        var buildingItem = new BuildingItem(buildingIndex);
        _buildingCache[buildingIndex] = buildingItem;
        return buildingItem;
    }

    /// <summary>
    /// Создаёт узлы зданий по номерам помещений, если контуры зданий отсутствуют в дереве.
    /// </summary>
    /// <param name="roots">Коллекция корневых узлов дерева КС.</param>
    private void BuildBuildingsWithoutContours(ICollection<Item> roots)
    {
        // Список помещений в порядке нод.
        var rooms = _etModelNet.AcadNet.Nodes.OfType<RoomContour>().ToList();
        CollectDevicesFromRooms(rooms);

        var roomsByBuilding = rooms.GroupBy(r => r.BuildingIndex).ToList();

        // Помещения без назначенного здания.
        AttachRoomsWithUnassignedBuilding(roots, roomsByBuilding);

        // Этажи могут быть без помещений.
        LinkFloorsAndRoomsByBuildingIndex(roots, roomsByBuilding);
    }

    /// <summary>
    /// Размещает помещения, у которых не назначен номер здания, без создания корневых визуализаций помещений.
    /// </summary>
    /// <param name="roots">Коллекция корневых узлов дерева КС.</param>
    /// <param name="roomsByBuilding">Помещения, сгруппированные по номеру здания.</param>
    private void AttachRoomsWithUnassignedBuilding(
        ICollection<Item> roots, IEnumerable<IGrouping<int, RoomContour>> roomsByBuilding)
    {
        // An index below 1 counts as no building assigned. Those rooms go to the root, not into a
        // building.
        foreach (var emptyGroup in roomsByBuilding.Where(g => g.Key < 1).WhereNotNull())
            AttachRoomsWithoutBuilding(roots, emptyGroup);
    }

    /// <summary>
    /// Создаёт узлы зданий по номерам этажей и помещений, если контуры зданий отсутствуют в дереве.
    /// </summary>
    /// <param name="roots">Коллекция корневых узлов дерева КС.</param>
    /// <param name="roomsByBuilding">Помещения, сгруппированные по номеру здания.</param>
    private void LinkFloorsAndRoomsByBuildingIndex(
        ICollection<Item> roots, IReadOnlyCollection<IGrouping<int, RoomContour>> roomsByBuilding)
    {
        IEnumerable<int> floorBuildingIndices = _etModelNet.AcadNet.Nodes.OfType<IBuildingModelFloorContour>()
            .Select(f => f.BuildingIndex);

        var buildingIndices = roomsByBuilding.Select(g => g.Key)
            .Concat(floorBuildingIndices)
            .Where(index => index >= 1)
            .Distinct();

        foreach (var buildingIndex in buildingIndices)
        {
            // A building index may come only from floor outlines. It then has no room group and is
            // built with floors only.
            IEnumerable<RoomContour> rooms = roomsByBuilding.FirstOrDefault(g => g.Key == buildingIndex)
                                             ?? Enumerable.Empty<RoomContour>();
            // Checked before the build. Only an index seen for the first time becomes a new root;
            // for a known index, rooms and floors are merged into the cached node.
            var isNewRoot = MarkBuildingAttached(buildingIndex);
            var buildingItem = BuildBuildingWithoutContour(buildingIndex, rooms);

            if (isNewRoot)
                roots.Add(buildingItem);
        }
    }

    /// <summary>
    /// Отмечает номер здания как размещённый в дереве КС.
    /// </summary>
    /// <param name="buildingIndex">Уникальный порядковый номер здания.</param>
    /// <returns><see langword="true" />, если номер в этом построении ещё не встречался.</returns>
    private bool MarkBuildingAttached(int buildingIndex)
    {
        return _attachedBuildings.Add(buildingIndex);
    }

    /// <summary>
    /// Строит узел здания из помещений без контура здания.
    /// </summary>
    /// <param name="buildingIndex">Уникальный порядковый номер здания.</param>
    /// <param name="rooms">Помещения, принадлежащие зданию.</param>
    /// <returns>Узел КС здания.</returns>
    private BuildingItem BuildBuildingWithoutContour(int buildingIndex, IEnumerable<RoomContour> rooms)
    {
        var buildingItem = GetOrCreateBuilding(buildingIndex);

        // Rooms come before floor outlines, so floors created from rooms are reused by
        // GetOrCreateFloor. Floor devices are attached only after both, so rooms keep precedence.
        BuildRoomsWithoutBuildingContour(buildingItem, rooms);
        BuildFloorContoursWithoutBuildingContour(buildingItem, buildingIndex);
        AttachDevicesToBuildingFloors(buildingItem);
        AttachBuildingDevices(buildingItem);

        return buildingItem;
    }
    
    /// <summary>
    /// Размещает помещения здания без контура здания, группируя их по этажу.
    /// </summary>
    /// <param name="buildingItem">Узел здания КС.</param>
    /// <param name="rooms">Помещения, принадлежащие зданию.</param>
    private void BuildRoomsWithoutBuildingContour(BuildingItem buildingItem, IEnumerable<RoomContour> rooms)
    {
        foreach (var room in rooms)
        {
            if (!TryCreateRoomItem(room, out var roomItem))
                continue;

            roomItem.Build();
            AttachToBuildingTree(buildingItem, roomItem);

            // No devices can be matched without an outline.
            if (roomItem.RoomContour is null)
                continue;

            CollectDevicesFromContour(roomItem.RoomContour);
            AttachRoomDevicesToHierarchy(roomItem);
        }
    }

    /// <summary>
    /// Создаёт узлы этажей по контурам этажей, если здание построено по помещениям.
    /// </summary>
    /// <param name="buildingItem">Узел здания КС.</param>
    /// <param name="buildingIndex">Номер здания.</param>
    private void BuildFloorContoursWithoutBuildingContour(BuildingItem buildingItem, int buildingIndex)
    {
        var floorContours = _etModelNet.AcadNet.Nodes.OfType<IBuildingModelFloorContour>()
            .Where(f => f.BuildingIndex == buildingIndex);

        foreach (var floorContour in floorContours)
        {
            CollectDevicesFromContour(floorContour);
            GetOrCreateAttachedFloor(buildingItem, floorContour);
        }
    }

    /// <summary>
    /// Возвращает этажи построенного здания.
    /// </summary>
    /// <param name="buildingItem">Узел здания КС.</param>
    /// <returns>Коллекция узлов этажей дерева «Локализация лифтов».</returns>
    private static IEnumerable<FloorItem> GetBuildingFloors(BuildingItem buildingItem)
    {
        return buildingItem.Children.OfType<FloorItem>();
    }

    /// <summary>
    /// Размещает устройства в узлах этажей уже построенного здания.
    /// </summary>
    /// <param name="buildingItem">Узел здания КС.</param>
    private void AttachDevicesToBuildingFloors(BuildingItem buildingItem)
    {
        foreach (var floorItem in GetBuildingFloors(buildingItem))
            AttachFloorDevices(floorItem, buildingItem.BuildingIndex);
    }

    /// <summary>
    /// Собирает устройства со всех помещений, размещения которых ещё не определены.
    /// </summary>
    /// <param name="rooms">Коллекция контуров помещений модели.</param>
    private void CollectDevicesFromRooms(IEnumerable<RoomContour> rooms)
    {
        foreach (var room in rooms)
            CollectDevicesFromContour(room);
    }

    /// <summary>
    /// Размещает помещения, у которых не указан надзорный контур, непосредственно в корне дерева КС.
    /// </summary>
    /// <param name="roots">Коллекция корневых узлов дерева КС.</param>
    /// <param name="rooms">Помещения без указанного надзорного контура.</param>
    private void AttachRoomsWithoutBuilding(ICollection<Item> roots, IEnumerable<RoomContour> rooms)
    {
        foreach (var room in rooms)
        {
            if (!TryCreateRoomItem(room, out var roomItem))
                continue;

            roomItem.Build();
            AttachRoomDevicesToHierarchy(roomItem);
            roots.Add(roomItem);
        }
    }

    /// <summary>
    /// Собирает устройства с контура в пул для последующего размещения.
    /// </summary>
    /// <param name="contour">Любой контур дерева территории.</param>
    private void CollectDevicesFromContour(IAreaContour contour)
    {
        // The contour's objects are sorted before the walk, so devices enter the pool in sorted
        // order; that order is the order in which nodes receive them.
        Prisarix.Studio.CollectionUtills.InsertionSort(contour.AreaObjects);
        foreach (var node in contour.AreaObjects)
        {
            // Only equipment is pooled; other area objects are ignored.
            if (node is not IRoomSlave slave || !RoomSlavesService.IsEquipment(slave))
                continue;

            AddPendingDevice(slave);
        }
    }

    /// <summary>
    /// Добавляет устройство в пул размещения.
    /// </summary>
    /// <param name="slave">Самостоятельное устройство без надзорного помещения.</param>
    private void AddPendingDevice(IRoomSlave slave)
    {
        // Devices that are already placed are never pooled again, so a device enclosed by nested
        // contours is placed only once.
        if (_attachedDevices.Contains(slave))
            return;

        if (!_pendingDevices.ContainsKey(slave))
        {
            // The item built in CollectAllDevices is reused. AttachOrphanDevices compares by
            // ContourSlave, and equal instances keep the tree consistent.
            _pendingDevices[slave] = _allDevices.TryGetValue(slave, out var item)
                ? item
                : _etModelNet.CreateSlaveItem(slave);
        }
    }
  
    /// <summary>
    /// Размещает устройства, привязанные к контуру помещения.
    /// </summary>
    /// <param name="roomItem">Узел помещения КС.</param>
    private void AttachRoomDevicesToHierarchy(RoomContourItem roomItem)
    {
        if (_pendingDevices.Count == 0)
            return;
        
        if (roomItem.RoomContour is null)
            return;

        IRoomContour room = roomItem.RoomContour;

        // The pool is copied first because matched devices are removed from it during the loop.
        foreach (var (slave, item) in _pendingDevices.ToArray())
        {
            if (IsAlreadyAttached(slave))
                continue;
            
            if (slave is null)
                continue;

            if (item is null)
                continue;

            // Rooms without a name never receive devices; those devices stay in the pool for the
            // floor and higher levels.
            if (room.RoomName is null)
                continue;

            if (!_itemPlacementResolver.BelongsToRoom(item, room))
                continue;

            // The device leaves the pool even when the room has no ContourSlaves list to take it.
            roomItem.ContourSlaves?.Add(item);
            _attachedDevices.Add(slave);
            _pendingDevices.Remove(slave);
        }
    }

    /// <summary>
    /// Размещает узел помещения в узле этажа дерева КС.
    /// </summary>
    /// <param name="building">Узел здания дерева КС.</param>
    /// <param name="room">Узел помещения дерева КС.</param>
    private void AttachToBuildingTree(BuildingItem building, RoomContourItem room)
    {
        if (room.RoomContour is null)
            return;

        var roomContour = room.RoomContour;
        // A room already under some floor is not moved.
        if (_attachedRooms.Contains(roomContour))
            return;

        // The floor is taken from the room's own floor number; there is no floor outline here. For
        // example, building 4 and RoomFloor 2 give the node for key (4, 2).
        var floorIndex = roomContour.RoomFloor;
        var floorItem = GetOrCreateFloor(building, floorIndex);
        AttachRoomToFloor(floorItem, room);
    }

    /// <summary>
    /// Возвращает узел этажа контура КС и отмечает контур размещённым.
    /// </summary>
    /// <param name="building">Узел здания дерева КС.</param>
    /// <param name="floorContour">Контур этажа.</param>
    /// <returns>Узел этажа дерева КС.</returns>
    private FloorItem GetOrCreateAttachedFloor(BuildingItem building, IBuildingModelFloorContour floorContour)
    {
        var floorItem = GetOrCreateFloor(building, floorContour.RoomFloor);
        _attachedFloorContours.Add(floorContour);
        return floorItem;
    }

    /// <summary>
    /// Возвращает существующий или создаёт новый узел этажа по номеру этажа и здания.
    /// </summary>
    /// <param name="building">Узел здания дерева КС.</param>
    /// <param name="floorIndex">Номер этажа.</param>
    /// <returns>Узел этажа дерева КС.</returns>
    private FloorItem GetOrCreateFloor(BuildingItem building, int floorIndex)
    {
        // Floors are keyed by building and floor number. So floor 2 of building 1 and floor 2 of
        // building 3 are separate nodes.
        var key = new FloorKey(building.BuildingIndex, floorIndex);
        if (_floors.TryGetValue(key, out var cached))
            return cached;

        // Если этаж уже есть в дереве ЭТ, используем его узел.
        foreach (var child in building.Children)
        {
            // An existing child counts as the same floor when its name equals the floor number as
            // text. For example, floor 3 matches a node named "3".
            if (child is not FloorItem floorItem || floorItem.Name != floorIndex.ToString())
                continue;

            _floors[key] = floorItem;
            return floorItem;
        }

        var result = new FloorItem(floorIndex);
        building.Children.Add(result);
        _floors[key] = result;
        return result;
    }

    /// <summary>
    /// Размещает устройства в узле территории.
    /// </summary>
    /// <param name="territoryItem">Узел территории дерева КС.</param>
    private void AttachTerritoryDevices(TerritoryItem territoryItem)
    {
        AttachDevicesToNode(territoryItem,
            (_, item) => _itemPlacementResolver.BelongsToTerritory(item, territoryItem.Territory));
    }

    /// <summary>
    /// Размещает устройства в узле зоны.
    /// </summary>
    /// <param name="zoneItem">Узел зоны дерева КС.</param>
    private void AttachZoneDevices(ZoneItem zoneItem)
    {
        AttachDevicesToNode(zoneItem,
            (_, item) => _itemPlacementResolver.BelongsToZone(item, zoneItem.Zone));
    }

    /// <summary>
    /// Размещает устройства в узле здания.
    /// </summary>
    /// <param name="buildingItem">Узел здания дерева КС.</param>
    private void AttachBuildingDevices(BuildingItem buildingItem)
    {
        AttachDevicesToNode(buildingItem,
            (_, item) => _itemPlacementResolver.BelongsToBuilding(item, buildingItem.BuildingIndex));
    }

    /// <summary>
    /// Размещает устройства в узле этажа.
    /// </summary>
    /// <param name="floorItem">Узел этажа дерева КС.</param>
    /// <param name="buildingIndex">Номер здания.</param>
    private void AttachFloorDevices(FloorItem floorItem, int buildingIndex)
    {
        AttachDevicesToNode(floorItem,
            (_, item) => _itemPlacementResolver.BelongsToFloor(item, buildingIndex, floorItem.FloorIndex));
    }

    /// <summary>
    /// Размещает устройства в указанном узле по предиката принадлежности.
    /// </summary>
    /// <param name="node">Целевой узел дерева КС.</param>
    /// <param name="belongsTo">Функция, возвращающая признак границы устройства на контурах узла.</param>
    private void AttachDevicesToNode(IItemComposite node, Func<IRoomSlave, ContourSlaveItem, bool> belongsTo)
    {
        if (_pendingDevices.Count == 0)
            return;

        // The pool is copied first because matched devices are removed from it during the loop.
        foreach (var (slave, item) in _pendingDevices.ToArray())
        {
            if (IsAlreadyAttached(slave))
                continue;
            
            if (slave is null)
                continue;
            
            if (item is null)
                continue;

            if (!belongsTo(slave, item))
                continue;

            // A device stays pending if the node already holds that exact item, so a later node
            // can still take it.
            if (!TryAttachChild(node, item))
                continue;

            _attachedDevices.Add(slave);
            _pendingDevices.Remove(slave);
        }
    }

    /// <summary>
    /// Проверяет, размещено ли устройство в коллекции размещённых.
    /// </summary>
    /// <param name="slave">Самостоятельное устройство без надзорного помещения.</param>
    /// <returns><see langword="true" /> — устройство размещено; иначе — <see langword="false" />.</returns>
    private bool IsAlreadyAttached(IRoomSlave slave)
    {
        return _attachedDevices.Contains(slave);
    }

    /// <summary>
    /// Размещает узел помещения в узле этажа.
    /// </summary>
    /// <param name="floorItem">Узел этажа дерева КС.</param>
    /// <param name="room">Узел помещения дерева КС.</param>
    private void AttachRoomToFloor(FloorItem floorItem, RoomContourItem room)
    {
        ItemComposite? parent = floorItem;
        if (parent is null)
            return;

        if (!TryAttachChild(parent, room))
            return;

        // The room is recorded only when it was actually added, so a failed attach leaves it free
        // for the orphan pass.
        _attachedRooms.Add(room.RoomContour!);
    }

    /// <summary>
    /// Добавляет дочерний узел в родительский, если он отсутствует.
    /// </summary>
    /// <param name="parent">Родительский узел дерева КС.</param>
    /// <param name="child">Дочерний узел дерева КС.</param>
    /// <returns><see langword="true" /> — узел добавлен; <see langword="false" /> — в дереве уже есть этот узел.</returns>
    private static bool TryAttachChild(IItemComposite parent, IItem child)
    {
        // Uses reference equality, so two different items for the same contour are both added.
        foreach (var existing in parent.Children)
        {
            if (ReferenceEquals(existing, child))
                return false;
        }

        parent.Children.Add(child);
        return true;
    }

    /// <summary>
    /// Создаёт узел помещения по контуру, если он ещё не создан в текущем построении.
    /// </summary>
    /// <param name="room">Контур помещения из проданной модели.</param>
    /// <param name="item">Созданный узел или <see langword="null" />, если контур уже обработан.</param>
    /// <returns><see langword="true" /> — узел создан; иначе — <see langword="false" />.</returns>
    private bool TryCreateRoomItem(IRoomContour room, [NotNullWhen(true)] out RoomContourItem? item)
    {
        item = null;
        // Each room outline gets at most one item per build. Later calls return false, which keeps
        // a room from appearing under two parents.
        if (_createdRooms.Contains(room))
            return false;

        item = new RoomContourItem(room)
        {
            EtModelNet = _etModelNet,
        };
        // Registered when the item is created, so every room item in the tree is known to the
        // model.
        _etModelNet.RegisterAreaRoomItem(item);
        _createdRooms.Add(room);
        return true;
    }

    /// <summary>
    /// Добавляет в корень дерева узлы контуров, не вошедших в основную иерархию.
    /// </summary>
    /// <param name="roots">Коллекция корневых узлов дерева КС.</param>
    private void AttachOrphans(ICollection<Item> roots)
    {
        // Orphan floors go first because they pull their devices into the pool and place them on
        // the floor node. Only devices still unplaced after that reach the root as orphans.
        AttachOrphanFloors(roots);
        AttachOrphanRooms(roots);
        AttachOrphanDevices(roots);
    }

    /// <summary>
    /// Добавляет в корень дерева устройства, не размещённые в помещениях.
    /// </summary>
    /// <param name="roots">Коллекция корневых узлов дерева КС.</param>
    private void AttachOrphanDevices(ICollection<Item> roots)
    {
        // Devices that are in the model but were never pooled by any contour also end up here, at
        // the root.
        foreach (var item in _allDevices.Values)
        {
            if (_attachedDevices.Contains(item.ContourSlave))
                continue;

            roots.Add(item);
            _attachedDevices.Add(item.ContourSlave);
        }

        // The device set is emptied after the orphan pass. A second Build on the same instance
        // would otherwise find this run's devices here; the other caches are not reset.
        _allDevices.Clear();
    }

    /// <summary>
    /// Добавляет в корень дерева помещения, не вошедшие в основную иерархию.
    /// </summary>
    /// <param name="roots">Коллекция корневых узлов дерева КС.</param>
    private void AttachOrphanRooms(ICollection<Item> roots)
    {
        foreach (var room in _etModelNet.AcadNet.Nodes.OfType<RoomContour>())
        {
            // Rooms created earlier but never attached fail TryCreateRoomItem, so they are not
            // added to the root either.
            if (_attachedRooms.Contains(room))
                continue;

            if (!TryCreateRoomItem(room, out var roomItem))
                continue;

            roots.Add(roomItem);
            _attachedRooms.Add(room);
        }
    }

    /// <summary>
    /// Добавляет в корень дерева этажи другого здания, без этажей проданной модели и вне основной иерархии.
    /// </summary>
    /// <param name="roots">Коллекция корневых узлов дерева КС.</param>
    private void AttachOrphanFloors(ICollection<Item> roots)
    {
        foreach (var floorContour in _etModelNet.AcadNet.Nodes.OfType<IBuildingModelFloorContour>())
        {
            if (_attachedFloorContours.Contains(floorContour))
                continue;

            var key = new FloorKey(floorContour.BuildingIndex, floorContour.RoomFloor);
            // A floor outline whose (building, floor) pair already has a node is treated as
            // placed, even if this exact outline was never recorded.
            if (_floors.ContainsKey(key))
                continue;

            CollectDevicesFromContour(floorContour);

            // The orphan floor goes to the cache below, so a second outline with the same pair is
            // not added to the roots again.
            var floorItem = new FloorItem(floorContour.RoomFloor);
            roots.Add(floorItem);
            AttachFloorDevices(floorItem, floorContour.BuildingIndex);
            _floors[key] = floorItem;
        }
    }
}
