/*
 * Bundles the contours around an item: room, floor, building and territory, plus zone contours
 * held as a read-only list because there can be more than one.
 */
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using System.Collections.Generic;

namespace Prisarix.CAE.TreeFloatingPropertyPage;

public interface IContourContext
{
	IRoomContour RoomContour { get; }
	IBuildingModelFloorContour FloorContour { get; }
	IBimBuildingAreaContour BuildingAreaContour { get; }
	IReadOnlyList<IBimZoneAreaContour> ZoneAreaContours { get; }
	IBimTerritoryAreaContour TerritoryAreaContour { get; }
}
