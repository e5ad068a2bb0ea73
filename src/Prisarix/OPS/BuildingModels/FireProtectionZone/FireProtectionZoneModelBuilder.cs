/*
 * Collects the fire protection zones attached to rooms and to area zones of a network and arranges
 * them into a projection keyed by zone type. Build first flattens each source into a list of
 * records, one per node and zone pair. It then takes the distinct zone types and, for each type,
 * builds an entry. Within an entry, rooms that have a floor are grouped by building, then floor,
 * then zone name; rooms without a floor are grouped by name only. Area zones are grouped by
 * territory and then name, and those without a territory are grouped by name only. Zones are
 * merged by ZoneName rather than by instance, and all members are static and keep no state between
 * calls.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Module.FireProtectionZone;
using Prisarix.OPS.OpsContours;
using System.Collections.Generic;
using System.Linq;


namespace Prisarix.OPS.BuildingModels.FireProtectionZone
{
    using FireProtectionZone = Prisarix.OPS.Module.FireProtectionZone.FireProtectionZone;

    /// <summary>
    /// Иммутабельный построитель модели зон противопожарной защиты.
    /// Плоский список → GroupBy(тип) →
    ///   → GroupBy(здание) → GroupBy(этаж) → GroupBy(имя)
    /// </summary>
    public sealed class FireProtectionZoneModelBuilder
    {
        /// <summary>
        /// Строит проекцию модели до уровня TypeBuilding (включительно).
        /// Дальше — LINQ в потреблении.
        /// </summary>
        public static FireProtectionZoneProjection Build(IAcadNet net)
        {
            Guard.ThrowIf.Argument.IsNull(net);

            // Both flat sequences are materialized once, so the per-type filters below scan
            // in-memory lists instead of re-enumerating the network nodes for every zone type.
            var rooms = Flatten(net).ToList();
            var areaZones = FlattenAreaZones(net).ToList();

            // SelectMany(type): все уникальные типы из обоих источников
            var types = rooms.Select(e => e.ZoneType)
                .Concat(areaZones.Select(e => e.ZoneType))
                .Distinct()
                .ToList();

            // Distinct keeps the order of first occurrence, so room types come first and then
            // types found only on area zones. For example, rooms with A and B and area zones with
            // B and C give the order A, B, C.
            var entries = types.Select(zoneType =>
            {
                // Types are compared as strings, so two types that differ only in case or spacing
                // produce separate entries.
                var roomsOfType = rooms.Where(e => e.ZoneType == zoneType).ToList();
                var areaZonesOfType = areaZones.Where(e => e.ZoneType == zoneType).ToList();
                return BuildTypeEntry(zoneType, roomsOfType, areaZonesOfType);
            }).ToList();

            return new FireProtectionZoneProjection(entries);
        }

        // ── SelectMany: линеаризуем дерево в плоский список ──────────────

        private static IEnumerable<FlatEntry> Flatten(IAcadNet net)
        {
            var rooms = net.GetNodes<IRoomContour>();

            foreach (var room in rooms)
            {
                // The floor contour can be null; such rooms are kept and later go into the
                // name-only list of their type instead of a building.
                var floor = ((IAreaObject)room).GetContour<IBuildingModelFloorContour>();

                var zones = ((IExtensionableObject)room)
                    .GetExtension<IOpsFireProtectionZoneExtension>()
                    ?.FireZones;

                // На случай, если у помещения ещё нет расширения с зонами — пропускаем.
                if (zones is null)
                    continue;

                // One record is produced per zone, so a room with several zones appears several
                // times. The Distinct calls in the grouping steps then remove repeated rooms
                // within each name group.
                foreach (var zone in zones)
                    yield return new FlatEntry(room, floor, zone.ZoneType, zone);
            }
        }

        private static IEnumerable<FlatAreaZoneEntry> FlattenAreaZones(IAcadNet net)
        {
            var areaZones = net.GetNodes<IBimZoneAreaContour>();

            foreach (var areaZone in areaZones)
            {
                // A null territory is kept here; BuildTypeEntry routes those records into the
                // orphaned area entries.
                var territory = ((IAreaObject)areaZone).GetContour<IBimTerritoryAreaContour>();

                var zones = ((IExtensionableObject)areaZone)
                    .GetExtension<IOpsFireProtectionZoneExtension>()
                    ?.FireZones;

                // На случай, если у зоны области ещё нет расширения с зонами — пропускаем
                if (zones is null)
                    continue;

                foreach (var zone in zones)
                    yield return new FlatAreaZoneEntry(areaZone, territory, zone.ZoneType, zone);
            }
        }

        // ── Сборка TypeEntry: remaining levels of LINQ ───────────────────

        private static FireProtectionZoneTypeEntry BuildTypeEntry(string zoneType, IReadOnlyList<FlatEntry> rooms,
            IReadOnlyList<FlatAreaZoneEntry> areaZones)
        {
            // Level 2: GroupBy(Building)
            var buildings = rooms
                .Where(e => e.Floor is not null)
                .GroupBy(e => e.Floor.BuildingIndex)
                .OrderBy(g => g.Key)
                .Select(BuildBuildingEntry)
                .ToList();

            // Level 3a: GroupBy(Name)
            var names = rooms
                .Where(e => e.Floor is null)
                .GroupBy(e => e.Zone, ZoneNameEqualityComparer.Instance)
                .Select(g => new FireProtectionZoneNameEntry(g.Key, g.Select(e => e.Room).Distinct().ToList()))
                .ToList();

            // Level 2: Территории с зонами
            var territories = areaZones
                .Where(e => e.Territory is not null)
                .GroupBy(e => e.Territory)
                .Select(g => new TerritoryEntry(g.Key, BuildAreaEntries(g)))
                .ToList();

            // Level 3b: Зоны без территории
            var orphanedAreaEntries = BuildAreaEntries(
                areaZones.Where(e => e.Territory is null));

            // Buildings are in ascending building index and floors in ascending RoomFloor. Name
            // groups and territories follow the order in which they first appear in the flat
            // lists.
            return new FireProtectionZoneTypeEntry(zoneType, buildings, territories, orphanedAreaEntries, names);
        }

        /// <summary>
        /// The key of each group is the first zone instance met with that name. For example, zone
        /// Z1 found on areas a1, a2 and a1 again gives one entry keyed by that first Z1, with areas
        /// a1 and a2.
        /// </summary>
        private static IReadOnlyList<FireProtectionZoneAreaEntry> BuildAreaEntries(IEnumerable<FlatAreaZoneEntry> entries)
        {
            return entries
                .GroupBy(e => e.Zone, ZoneNameEqualityComparer.Instance)
                .Select(g => new FireProtectionZoneAreaEntry(g.Key, g.Select(e => e.AreaZone).Distinct().ToList()))
                .ToList();
        }

        /// <summary>
        /// Floors are grouped by the floor contour objects themselves, so two different contour
        /// instances for the same level form two floor entries.
        /// </summary>
        private static BuildingEntry BuildBuildingEntry(IGrouping<int, FlatEntry> group)
        {
            // Level 3: GroupBy(Floor)
            var floors = group
                .GroupBy(e => e.Floor)
                .OrderBy(g => g.Key.RoomFloor)
                .Select(BuildFloorEntry)
                .ToList();

            return new BuildingEntry(group.Key, floors);
        }

        /// <summary>
        /// Zones on one floor are merged by name, and each room is listed once per name.
        /// </summary>
        private static FloorEntry BuildFloorEntry(IGrouping<IBuildingModelFloorContour, FlatEntry> group)
        {
            // Level 4: GroupBy(Name)
            var names = group
                .GroupBy(e => e.Zone, ZoneNameEqualityComparer.Instance)
                .Select(g => new FireProtectionZoneNameEntry(g.Key, g.Select(e => e.Room).Distinct().ToList()))
                .ToList();

            return new FloorEntry(group.Key, names);
        }

        /// <summary>
        /// Сравнивает зоны по смыслу: имя зоны.
        /// Это позволяет объединить зоны с одинаковым именем (но разными экземплярами).
        /// </summary>
        [UsedImplicitly]
        private sealed class ZoneNameEqualityComparer : IEqualityComparer<FireProtectionZone>
        {
            /// <summary>
            /// The comparer holds no state, so this one instance is shared by every grouping.
            /// </summary>
            public static readonly ZoneNameEqualityComparer Instance = new();

            public bool Equals(FireProtectionZone? x, FireProtectionZone? y)
            {
                // Two null zones count as equal, and so do two zones whose names are both null; a
                // null zone never equals a zone that has a non-null name.
                return x?.ZoneName == y?.ZoneName;
            }

            public int GetHashCode(FireProtectionZone obj)
            {
                // A null name hashes to 0, which keeps the hash consistent with Equals treating
                // all null names as the same key.
                return obj.ZoneName?.GetHashCode() ?? 0;
            }
        }

        /// <summary>
        /// Плоский элемент — результат первого SelectMany (room) + extension.
        /// Содержит ссылки на узлы модели через контуры.
        /// </summary>
        private sealed record FlatEntry(IRoomContour Room, IBuildingModelFloorContour Floor, string ZoneType, FireProtectionZone Zone);

        /// <summary>
        /// Плоский элемент — результат первого SelectMany (areaZone) + extension.
        /// </summary>
        private sealed record FlatAreaZoneEntry(
            IBimZoneAreaContour AreaZone, IBimTerritoryAreaContour? Territory, string ZoneType, FireProtectionZone Zone);
    }
}
