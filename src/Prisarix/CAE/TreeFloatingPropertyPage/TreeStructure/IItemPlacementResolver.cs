/*
 * Answers whether an item's contour context belongs to a territory, zone, building, floor or room,
 * and resolves its building contour. Building and room checks each come in two overloads.
 */
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.TreeFloatingPropertyPage.TreeStructure;

public interface IItemPlacementResolver
{
	bool BelongsToTerritory(IContourContext item, Prisarix.Acad.Ifaces.Contours.IBimTerritoryAreaContour territory);
	bool BelongsToZone(IContourContext item, Prisarix.Acad.Ifaces.Contours.IBimZoneAreaContour zone);
	bool BelongsToBuilding(IContourContext item, Prisarix.Acad.Ifaces.Contours.IBimBuildingAreaContour building);
	bool BelongsToBuilding(IContourContext item, int buildingId);
	Prisarix.Acad.Ifaces.Contours.IBimBuildingAreaContour ResolveBuilding(IContourContext item);
	/// <summary>
	/// Floor membership is tested with a building index and a floor index together, not with a
	/// contour.
	/// </summary>
	bool BelongsToFloor(IContourContext item, int buildingIndex, int floorIndex);
	bool BelongsToRoom(IContourContext item, string room);
	bool BelongsToRoom(IContourContext item, Prisarix.CAE.RoomsAndFloors.IRoomContour roomContour);
}
