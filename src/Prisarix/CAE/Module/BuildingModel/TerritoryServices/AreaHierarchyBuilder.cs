/*
 * Turns the area contours in the net into a tree of territories, zones, buildings, floors and
 * rooms. Build first creates territories, then the zones that no territory holds, then the
 * buildings held by neither, so each step checks the entries made before it. Zone entries recurse
 * through BuildZoneEntry, and the containment checks walk that tree recursively.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.RoomsAndFloors;

namespace Prisarix.CAE.Module.BuildingModel.TerritoryServices;

public sealed class AreaHierarchyBuilder
{
	private readonly IAcadNet _net;

	public AreaHierarchyBuilder(IAcadNet net)
	{
		Guard.ThrowIf.Argument.IsNull(net, nameof(net));
		_net = net;
	}

	public AreaHierarchyModel Build()
	{
		// Floors and rooms are read once here and passed down, so every building filters the same
		// lists instead of querying the net again.
		var allFloors = _net.GetNodes<IBuildingModelFloorContour>().ToList();
		var allRooms = _net.GetNodes<IRoomContour>().ToList();
		var territories = _net.GetNodes<IBimTerritoryAreaContour>()
			.Select(t => BuildTerritoryEntry(t, allFloors, allRooms))
			.ToList();
		var rootZones = _net.GetNodes<IBimZoneAreaContour>()
			.Where(z => !BelongsToTerritory(z, territories))
			.ToList();
		// A zone inside another root zone is built as that zone's child, so it is dropped from the
		// top level; the child != z test stops a zone from counting as nested in itself.
		var nestedZones = rootZones.SelectMany(z => z.GetAreaObjects<IBimZoneAreaContour>().Where(child => child != z)).ToHashSet();
		var zones = rootZones.Where(z => !nestedZones.Contains(z)).Select(z => BuildZoneEntry(z, allFloors, allRooms)).ToList();
		// The cast selects the building overload of BelongsToTerritory; zones is already built, so
		// BelongsToZone can search it.
		var rootBuildings = _net.GetNodes<IBimBuildingAreaContour>()
			.Where(b => !BelongsToTerritory((IAcadObject)b, territories) && !BelongsToZone(b, zones))
			.Select(b => BuildBuildingEntry(b, allFloors, allRooms))
			.ToList();

		return new AreaHierarchyModel(territories, zones, rootBuildings);
	}
 
	private static TerritoryEntry BuildTerritoryEntry(
		IBimTerritoryAreaContour territory,
		IReadOnlyList<IBuildingModelFloorContour> allFloors,
		IReadOnlyList<IRoomContour> allRooms)
	{
		var zoneContours = territory.GetAreaObjects<IBimZoneAreaContour>().ToList();
		// Only the outermost zones become direct children; deeper ones are reached through their
		// parent's BuildZoneEntry.
		var nestedZones = zoneContours.SelectMany(z => z.GetAreaObjects<IBimZoneAreaContour>().Where(child => child != z)).ToHashSet();

		var zones = zoneContours
			.Where(z => !nestedZones.Contains(z))
			.Select(z => BuildZoneEntry(z, allFloors, allRooms))
			.ToList();

		// Buildings under these zones, at any depth, are left out of the territory's own list so
		// they are not listed twice.
		var buildingsInZones = zones.SelectMany(GetAllBuildingContours).ToHashSet();
		var buildings = territory.GetAreaObjects<IBimBuildingAreaContour>()
			.Where(b => !buildingsInZones.Contains(b))
			.Select(b => BuildBuildingEntry(b, allFloors, allRooms))
			.ToList();

		return new TerritoryEntry(territory, zones, buildings);
	}

	private static ZoneEntry BuildZoneEntry(
		IBimZoneAreaContour zone,
		IReadOnlyList<IBuildingModelFloorContour> allFloors,
		IReadOnlyList<IRoomContour> allRooms)
	{
		// Excluding the zone itself keeps the recursion from building a zone inside its own entry.
		var childZoneContours = zone.GetAreaObjects<IBimZoneAreaContour>()
			.Where(child => child != zone).ToList();

		var nestedZones = childZoneContours.SelectMany(z => z.GetAreaObjects<IBimZoneAreaContour>().Where(child => child != z)).ToHashSet();

		var childZones = childZoneContours
			.Where(z => !nestedZones.Contains(z))
			.Select(z => BuildZoneEntry(z, allFloors, allRooms))
			.ToList();

		var buildingsInChildZones = childZones.SelectMany(GetAllBuildingContours).ToHashSet();
		var buildings = zone.GetAreaObjects<IBimBuildingAreaContour>()
			.Where(b => !buildingsInChildZones.Contains(b))
			.Select(b => BuildBuildingEntry(b, allFloors, allRooms))
			.ToList();

		return new ZoneEntry(zone, childZones, buildings);
	}
 
	private static BuildingEntry BuildBuildingEntry(
		IBimBuildingAreaContour building,
		IReadOnlyList<IBuildingModelFloorContour> allFloors,
		IReadOnlyList<IRoomContour> allRooms)
	{
		// A floor joins the building whose Id equals its BuildingIndex, and a room joins the floor
		// with the same BuildingIndex and RoomFloor; for building Id 3, floors with BuildingIndex
		// 3 each get the rooms of index 3 on that floor.
		var floors = allFloors
			.Where(f => f.BuildingIndex == building.Id)
			.Select(f => new FloorEntry(
				f,
				allRooms.Where(r => r.BuildingIndex == f.BuildingIndex && r.RoomFloor == f.RoomFloor).ToList()))
			.ToList();

		return new BuildingEntry(building, floors);
	}
 
	/// <summary>
	/// Gathers the building contours of the zone and of all its descendant zones, depth first.
	/// </summary>
	private static IEnumerable<IBimBuildingAreaContour> GetAllBuildingContours(ZoneEntry zone)
		=> zone.Buildings.Select(be => be.Building)
			.Concat(zone.ZoneEntries.SelectMany(GetAllBuildingContours));
 
	private static bool BelongsToTerritory(IBimZoneAreaContour zone, List<TerritoryEntry> territories)
		=> territories.Any(t => ContainsZone(t.ZoneEntries, zone));

	private static bool ContainsZone(IReadOnlyList<ZoneEntry> zoneEntries, IBimZoneAreaContour zone)
		=> zoneEntries.Any(z => z.Zone == zone || ContainsZone(z.ZoneEntries, zone));

	private static bool BelongsToTerritory(IAcadObject building, List<TerritoryEntry> territories)
		=> territories.Any(t =>
			t.Buildings.Any(be => be.Building == building) ||
			BelongsToZone(building, t.ZoneEntries));

	private static bool BelongsToZone(IAcadObject building, IReadOnlyList<ZoneEntry> zones)
		=> zones.Any(z =>
			z.Buildings.Any(be => be.Building == building) ||
			BelongsToZone(building, z.ZoneEntries));
}
