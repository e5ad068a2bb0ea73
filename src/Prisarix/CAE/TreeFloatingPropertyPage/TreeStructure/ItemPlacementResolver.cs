/*
 * Decides where a contour context sits in the area hierarchy: territory, zone, building, floor or
 * room. Each check first looks at the contour the item carries directly. If that does not match,
 * it falls back to a building index taken from the item's building, floor or room contour, and
 * searches the AreaHierarchyModel for that building. The search covers territories, zones nested
 * to any depth, and standalone zones and buildings. As a result, an item counts as inside a
 * territory or zone when its building is placed there at any depth.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Module.BuildingModel.TerritoryServices;
using Prisarix.CAE.RoomsAndFloors;

namespace Prisarix.CAE.TreeFloatingPropertyPage.TreeStructure;

public sealed class ItemPlacementResolver : IItemPlacementResolver
{
	private readonly AreaHierarchyModel _model;

	public ItemPlacementResolver(AreaHierarchyModel model)
	{
		Guard.ThrowIf.Argument.IsNull(model, nameof(model));
		_model = model;
	}

	public bool BelongsToTerritory(IContourContext item, IBimTerritoryAreaContour territory)
	{
		Guard.ThrowIf.Argument.IsNull(territory, nameof(territory));
		Guard.ThrowIf.Argument.IsNull(item, nameof(item));

		// If the territory contour does not match directly, the item still belongs when its
		// building is listed under that territory itself or under any of its zones, at any depth.
		if (item.TerritoryAreaContour != null && item.TerritoryAreaContour.Id == territory.Id)
			return true;

		var building = ResolveBuilding(item);
		if (building == null)
			return false;

		return _model.TerritoryEntries.Any(t => t.Territory.Id == territory.Id && TerritoryContainsBuilding(t, building.Id));
	}

	public bool BelongsToZone(IContourContext item, IBimZoneAreaContour zone)
	{
		Guard.ThrowIf.Argument.IsNull(zone, nameof(zone));
		Guard.ThrowIf.Argument.IsNull(item, nameof(item));

		// The fallback looks for the zone by id among each territory's zones and among the
		// standalone zones. It matches when the building sits in that zone or in any zone nested
		// under it. Example: zone Z has a child zone Y holding building 3, so an item whose floor
		// contour has BuildingIndex 3 belongs to Z.
		if (item.ZoneAreaContours.Any(z => z.Id == zone.Id))
			return true;

		var building = ResolveBuilding(item);
		if (building == null)
			return false;

		return _model.TerritoryEntries.Any(t => ZoneContainsBuilding(t.ZoneEntries, zone.Id, building.Id))
		       || ZoneContainsBuilding(_model.StandaloneZoneEntries, zone.Id, building.Id);
	}

	public bool BelongsToBuilding(IContourContext item, IBimBuildingAreaContour building)
	{
		Guard.ThrowIf.Argument.IsNull(building, nameof(building));
		Guard.ThrowIf.Argument.IsNull(item, nameof(item));

		if (item.BuildingAreaContour != null && item.BuildingAreaContour.Id == building.Id)
			return true;

		// Without a matching building contour, the index from ResolveBuildingIndex decides. A null
		// index never equals building.Id.
		return ResolveBuildingIndex(item) == building.Id;
	}

	public bool BelongsToBuilding(IContourContext item, int buildingId)
	{
		Guard.ThrowIf.Argument.IsNull(item, nameof(item));

		if (item.BuildingAreaContour != null && item.BuildingAreaContour.Id == buildingId)
			return true;

		return ResolveBuildingIndex(item) == buildingId;
	}

	public bool BelongsToFloor(IContourContext item, int buildingIndex, int floorIndex)
	{
		Guard.ThrowIf.Argument.IsNull(item, nameof(item));

		// Both the building index and the floor must match, on the room contour first and then on
		// the floor contour.
		if (item.RoomContour is { BuildingIndex: var roomBuildingIndex, RoomFloor: var roomFloor } &&
		    roomBuildingIndex == buildingIndex && roomFloor == floorIndex)
		{
			return true;
		}

		return item.FloorContour is { BuildingIndex: var floorBuildingIndex, RoomFloor: var modelFloorIndex } &&
		       floorBuildingIndex == buildingIndex && modelFloorIndex == floorIndex;
	}

	public bool BelongsToRoom(IContourContext item, string room)
	{
		Guard.ThrowIf.Argument.IsNull(room, nameof(room));
		Guard.ThrowIf.Argument.IsNull(item, nameof(item));

		// Room names are compared with ==, which is an exact, case-sensitive string match.
		return item.RoomContour is { } itemRoom && itemRoom.RoomName == room;
	}

	public bool BelongsToRoom(IContourContext item, IRoomContour roomContour)
	{
		Guard.ThrowIf.Argument.IsNull(roomContour, nameof(roomContour));
		Guard.ThrowIf.Argument.IsNull(item, nameof(item));

		// The == on interface-typed contours compares references, so a different instance
		// describing the same room does not match.
		return item.RoomContour != null && item.RoomContour == roomContour;
	}

	public IBimBuildingAreaContour ResolveBuilding(IContourContext item)
	{
		Guard.ThrowIf.Argument.IsNull(item, nameof(item));

		// The item's own building contour is returned even when its id is negative. Otherwise the
		// resolved index is searched in the model, and the result is null if there is no index or
		// no match.
		if (item.BuildingAreaContour != null)
			return item.BuildingAreaContour;

		var buildingId = ResolveBuildingIndex(item);
		return buildingId == null ? null : FindBuilding(buildingId.Value);
	}

	private int? ResolveBuildingIndex(IContourContext item)
	{
		Guard.ThrowIf.Argument.IsNull(item, nameof(item));

		// Sources are tried in order: the building contour id, then the floor contour's building
		// index, then the room's. Negative values are skipped. Example: building id -1 and floor
		// BuildingIndex 2 give 2.
		if (item.BuildingAreaContour is { Id: >= 0 })
			return item.BuildingAreaContour.Id;

		if (item.FloorContour is { BuildingIndex: >= 0 })
			return item.FloorContour.BuildingIndex;

		if (item.RoomContour is { BuildingIndex: >= 0 })
			return item.RoomContour.BuildingIndex;

		return null;
	}

	/// <summary>
	/// The search runs through territories (their own buildings, then their zones recursively),
	/// then standalone zones, then standalone buildings. The first match wins.
	/// </summary>
	private IBimBuildingAreaContour FindBuilding(int buildingId)
	{
		foreach (var territory in _model.TerritoryEntries)
		{
			var building = FindBuilding(territory, buildingId);
			if (building != null)
				return building;
		}

		foreach (var zone in _model.StandaloneZoneEntries)
		{
			var building = FindBuilding(zone, buildingId);
			if (building != null)
				return building;
		}

		return _model.StandaloneBuildings.FirstOrDefault(b => b.Building.Id == buildingId)?.Building;
	}

	private IBimBuildingAreaContour FindBuilding(TerritoryEntry territory, int buildingId)
	{
		var building = territory.Buildings.FirstOrDefault(b => b.Building.Id == buildingId)?.Building;
		if (building != null)
			return building;

		foreach (var zone in territory.ZoneEntries)
		{
			var containedBuilding = FindBuilding(zone, buildingId);
			if (containedBuilding != null)
				return containedBuilding;
		}

		return null;
	}

	private IBimBuildingAreaContour FindBuilding(ZoneEntry zone, int buildingId)
	{
		// A zone's own buildings are checked before its child zones, which are searched
		// depth-first.
		if (zone.Buildings.Any(b => b.Building.Id == buildingId))
			return zone.Buildings.FirstOrDefault(b => b.Building.Id == buildingId)?.Building;

		foreach (var child in zone.ZoneEntries)
		{
			var building = FindBuilding(child, buildingId);
			if (building != null)
				return building;
		}

		return null;
	}

	private bool ZoneContainsBuilding(IEnumerable<ZoneEntry> zones, string zoneId, int buildingId)
	{
		foreach (var zone in zones)
		{
			if (ZoneContainsBuilding(zone, zoneId, buildingId))
				return true;
		}

		return false;
	}

	private bool ZoneContainsBuilding(ZoneEntry zone, string zoneId, int buildingId)
	{
		// Once the zone with the requested id is found, its buildings and all nested zones are
		// searched. Otherwise the method recurses into the child zones to keep looking for that
		// zone.
		if (zone.Zone.Id == zoneId)
			return ZoneContainsBuilding(zone, buildingId);

		return zone.ZoneEntries.Any(z => ZoneContainsBuilding(z, zoneId, buildingId));
	}

	private bool ZoneContainsBuilding(ZoneEntry zone, int buildingId)
	{
		if (zone.Buildings.Any(b => b.Building.Id == buildingId))
			return true;

		return zone.ZoneEntries.Any(z => ZoneContainsBuilding(z, buildingId));
	}

	private bool TerritoryContainsBuilding(TerritoryEntry territory, int buildingId)
	{
		if (territory.Buildings.Any(b => b.Building.Id == buildingId))
			return true;

		return territory.ZoneEntries.Any(zone => ZoneContainsBuilding(zone, buildingId));
	}
}
