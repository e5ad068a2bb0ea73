/*
 * Builds a forest of specification nodes from an AutoCAD net and distributes the net's
 * specification objects among them. First the BIM area hierarchy becomes territory, zone, building
 * and floor nodes, each contour-to-node link recorded in a shared NodeMaps; rooms get no nodes and
 * map to their floor node instead. Then floors that are still unmapped are grouped by building
 * index under contour-less building nodes, which nest under a zone or territory found through the
 * floors' area contours or become roots. Last, each top-level area object is placed by looking up
 * its contours from room to territory, falling back to an unattached node. Object placement reads
 * only the maps, so both node-building steps must run before it.
 */
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Contours;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Module.BuildingModel.TerritoryServices;
using Prisarix.CAE.RoomsAndFloors;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.CAE.Report.TerritorySpecification
{
    /// <summary>
    /// Строит древо узлов спецификации из AutoCAD-модели.
    /// Узлы делятся на виртуальные и невиртуальные.
    /// Виртуальные — <see cref="SpecificationAreaType.Building"/>, объединяющие этажи без BIM-родителя.
    /// Невиртуальные — соответствуют BIM-сущностям: Territory → Zone → Building → Floor → Room.
    /// </summary>
    public sealed class SpecificationAreaTreeBuilder(ISpecAreaObjectExtractor extractor)
    {
        private readonly ISpecAreaObjectExtractor _extractor = extractor;  // стратегия извлечения объектов спецификации

        /// <summary>
        /// Returns the roots in this order: territories, standalone zones, standalone buildings,
        /// contour-less buildings without a container, then the unattached node if it holds
        /// anything. A null net or filtersInfo throws before any work.
        /// </summary>
        public IReadOnlyList<SpecificationAreaNode> Build(IAcadNet net, Model.Markers.IMarkersFiltersInfo filtersInfo)
        {
            Guard.ThrowIf.Argument.IsNull(net);
            Guard.ThrowIf.Argument.IsNull(filtersInfo);

            var areaHierarchy = new AreaHierarchyBuilder(net).Build();
            // One NodeMaps instance is shared by every helper: steps 1 and 2 write to it, and step
            // 3 only reads it.
            var maps = new NodeMaps();
            var roots = new List<SpecificationAreaNode>();

            // 1. Строим невиртуальные ноды из BIM-иерархии
            foreach (var tEntry in areaHierarchy.TerritoryEntries)
            {
                var tNode = new SpecificationAreaNode { SpecificationAreaType = SpecificationAreaType.Territory, Contour = tEntry.Territory };
                // Indexer assignment means a contour seen twice replaces its earlier node in the
                // map, while both nodes stay in the tree.
                maps.Territory[tEntry.Territory] = tNode;
                AppendZoneNodes(tEntry.ZoneEntries, tNode, maps);
                AppendBuildingNodes(tEntry.Buildings, tNode, maps);
                roots.Add(tNode);
            }
            foreach (var entry in areaHierarchy.StandaloneZoneEntries)
            {
                // Standalone zones become roots; their nested zones and buildings are attached
                // below them by BuildZoneNode.
                roots.Add(BuildZoneNode(entry, maps));
            }
            foreach (var entry in areaHierarchy.StandaloneBuildings)
            {
                roots.Add(BuildBuildingNode(entry, maps));
            }

            // 2. Дополняем древо виртуальными Building-нодами из BuildingModel-контуров
            AppendVirtualBuildingNodes(net, roots, maps);

            // Нода для Unattached — объекты без невиртуальных и виртуальных узлов
            var unattachedNode = new SpecificationAreaNode { SpecificationAreaType = SpecificationAreaType.Unattached };

            // 3. Назначаем объекты спецификации нодам
            foreach (var areaObj in net.GetNodes<IAreaObject>())
            {
                // Пропускаем контуры и разложенные элементы
                if (areaObj is IAreaContour || areaObj.MainAcadNodeOwner != areaObj)
                    continue;

                // ResolveNode gives null when none of the object's contours is a key in any map,
                // and such objects are collected in the unattached node.
                var node = ResolveNode(areaObj, maps) ?? unattachedNode;
                // One area object can yield several items; all of them go to the same node.
                foreach (var item in _extractor.Extract(areaObj))
                {
                    // Items that are not markable are always kept; markable ones are kept only
                    // when the filter shows them.
                    if (item is not Model.Markers.IMarkableObject markableObject || filtersInfo.ShowObject(markableObject))
                        node.AreaObjects.Add(item);
                }
            }

            // The unattached node is added last and only when non-empty, so an empty Unattached
            // group never reaches the result.
            if (unattachedNode.AreaObjects.Count > 0)
            {
                roots.Add(unattachedNode);
            }

            return roots;
        }

        /// <summary>
        /// Добавляет невиртуальные ноды зон рекурсивно.
        /// </summary>
        private static void AppendZoneNodes(IReadOnlyList<ZoneEntry> zones, SpecificationAreaNode parent, NodeMaps maps)
        {
            // Recursion with BuildZoneNode ends at zones whose ZoneEntries list is empty.
            foreach (var zEntry in zones)
            {
                parent.ChildSpecificationNodes.Add(BuildZoneNode(zEntry, maps));
            }
        }

        private static SpecificationAreaNode BuildZoneNode(ZoneEntry zEntry, NodeMaps maps)
        {
            var zNode = new SpecificationAreaNode { SpecificationAreaType = SpecificationAreaType.Zone, Contour = zEntry.Zone };
            // Registered before the children are built, so the zone is already in the map while
            // its nested zones and buildings are processed.
            maps.Zone[zEntry.Zone] = zNode;
            AppendZoneNodes(zEntry.ZoneEntries, zNode, maps);
            AppendBuildingNodes(zEntry.Buildings, zNode, maps);
            return zNode;
        }

        private static void AppendBuildingNodes(IReadOnlyList<BuildingEntry> buildings, SpecificationAreaNode parent, NodeMaps maps)
        {
            foreach (var bEntry in buildings)
            {
                parent.ChildSpecificationNodes.Add(BuildBuildingNode(bEntry, maps));
            }
        }

        /// <summary>
        /// Building nodes get only floor children. Rooms get no nodes: each room is mapped to its
        /// floor node, so objects inside a room land in that floor's AreaObjects.
        /// </summary>
        private static SpecificationAreaNode BuildBuildingNode(BuildingEntry bEntry, NodeMaps maps)
        {
            var bNode = new SpecificationAreaNode { SpecificationAreaType = SpecificationAreaType.Building, Contour = bEntry.Building };
            maps.Building[bEntry.Building] = bNode;
            foreach (var fEntry in bEntry.Floors)
            {
                var fNode = new SpecificationAreaNode { SpecificationAreaType = SpecificationAreaType.Floor, Contour = fEntry.Floor };
                maps.Floor[fEntry.Floor] = fNode;
                bNode.ChildSpecificationNodes.Add(fNode);
                foreach (var room in fEntry.Rooms)
                {
                    maps.Room[room] = fNode;
                }
            }
            return bNode;
        }

        /// <summary>
        /// Для областей BuildingModel без BIM-родителя создаёт виртуальные <see cref="SpecificationAreaType.Building"/> (по BuildingIndex).
        /// </summary>
        private static void AppendVirtualBuildingNodes(IAcadNet net, ICollection<SpecificationAreaNode> roots, NodeMaps maps)
        {
            // Rooms are read once into a list because the floor loop below filters them again for
            // every floor.
            var allRooms = net.GetNodes<IRoomContour>().ToList();

            // Floors mapped in step 1 are skipped. The rest are grouped by BuildingIndex, so
            // floors with indices 1, 1 and 2 give two building nodes holding two floors and one
            // floor.
            var noParentFloors = net.GetNodes<IBuildingModelFloorContour>()
                .Where(f => !maps.Floor.ContainsKey(f))
                .GroupBy(f => f.BuildingIndex);

            foreach (var floorGroup in noParentFloors)
            {
                // floorGroup — все модели-этажи одного BuildingIndex
                var bNode = new SpecificationAreaNode { SpecificationAreaType = SpecificationAreaType.Building };

                // Родительская нода виртуального здания, если виртуальный родитель найден согласно контуров упаковки в модели-этажа
                SpecificationAreaNode? containerNode = null;
                foreach (var floor in floorGroup)
                {
                    // The floor keeps its contour, while the building node above it has none, so
                    // objects resolve to these floors but never directly to the building.
                    var floorNode = new SpecificationAreaNode { SpecificationAreaType = SpecificationAreaType.Floor, Contour = floor };
                    maps.Floor[floor] = floorNode;
                    bNode.ChildSpecificationNodes.Add(floorNode);
                    // A room matches only when both BuildingIndex and RoomFloor equal the floor's;
                    // a room already mapped in step 1 is overwritten here.
                    foreach (var room in allRooms.Where(r => r.BuildingIndex == floor.BuildingIndex && r.RoomFloor == floor.RoomFloor))
                    {
                        maps.Room[room] = floorNode;
                    }
                    // With ??= only the first floor of the group that yields a container decides;
                    // the contours of later floors are not searched once one is found.
                    containerNode ??= ResolveContainerNode(floor.AreaContours, maps);
                }

                // Buildings with a container are nested under that zone or territory; the rest are
                // appended to the roots after the standalone buildings.
                if (containerNode != null)
                {
                    containerNode.ChildSpecificationNodes.Add(bNode);
                }
                else
                {
                    roots.Add(bNode);
                }
            }
        }

        /// <summary>
        /// Проходит контуры упаковки модели-этажа и ищет контур BIM-родителя зоны, либо территории.
        /// </summary>
        /// <remarks>Если родителем первого уровня является зона, то делает ресолв зоны, иначе старется сделать ресолв для территории, если она есть по контуру упаковки здания.</remarks>
        private static SpecificationAreaNode? ResolveContainerNode(IEnumerable<IAreaContour> areaContours, NodeMaps maps)
        {
            // Приоритет: Zone
            foreach (var c in areaContours)
            {
                // Any mapped zone wins over every territory, whatever the contour order; among
                // zones the first one in contour order is returned.
                if (c is IBimZoneAreaContour z && maps.Zone.TryGetValue(z, out var zNode))
                {
                    return zNode;
                }
            }
            // Fallback: Territory
            SpecificationAreaNode? tNode = null;
            // This loop does not break, so with several mapped territories the last one in contour
            // order is returned; null means the building becomes a root.
            foreach (var c in areaContours)
            {
                if (c is IBimTerritoryAreaContour t && maps.Territory.TryGetValue(t, out var n))
                {
                    tNode = n;
                }
            }
            return tNode;
        }

        /// <summary>
        /// Определяет принадлежность объекта спецификации по контурам упаковки объекта.
        /// </summary>
        private static SpecificationAreaNode? ResolveNode(IAreaObject areaObj, NodeMaps maps)
        {
            // Lookup runs from most to least specific: room (which yields its floor node), floor,
            // building, zone, territory. For example, an object whose contours include a mapped
            // room and a mapped zone lands in the room's floor node.
            return FindNode(areaObj, maps.Room)
                ?? FindNode(areaObj, maps.Floor)
                ?? FindNode(areaObj, maps.Building)
                ?? FindNode(areaObj, maps.Zone)
                ?? FindNode(areaObj, maps.Territory);
        }

        /// <summary>
        /// Ищет ноду, ассоциированную с объектом спецификации по контуру упаковки.
        /// </summary>
        private static SpecificationAreaNode? FindNode<T>(
            IAreaObject areaObj, IReadOnlyDictionary<T, SpecificationAreaNode> map)
            where T : class, IAreaContour
        {
            // Within one map, the first of the object's contours that is a key wins; contours of
            // other types are skipped by the type test.
            foreach (var contour in areaObj.AreaContours)
            {
                if (contour is T typed && map.TryGetValue(typed, out var node))
                    return node;
            }
            return null;
        }

        /// <summary>
        /// Связь между сущностями и созданными для них нодами.
        /// </summary>
        private sealed class NodeMaps
        {
            /// <summary>
            /// Keys are the contour objects, compared with the default equality of their types; the
            /// Floor and Room maps are also filled in step 2 for floors and rooms without a BIM
            /// parent.
            /// </summary>
            public Dictionary<IBimTerritoryAreaContour, SpecificationAreaNode> Territory { get; } = [];
            public Dictionary<IBimZoneAreaContour, SpecificationAreaNode> Zone { get; } = [];
            public Dictionary<IBimBuildingAreaContour, SpecificationAreaNode> Building { get; } = [];
            public Dictionary<IBuildingModelFloorContour, SpecificationAreaNode> Floor { get; } = [];
            public Dictionary<IRoomContour, SpecificationAreaNode> Room { get; } = [];
        }
    }
}
