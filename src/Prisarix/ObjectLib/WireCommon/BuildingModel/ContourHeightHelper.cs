/*
 * Returns the height of an area contour by matching it against known contour interfaces and
 * reading that interface's own height property.
 */
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.RoomsAndFloors;

namespace Prisarix.ObjectLib.WireCommon.BuildingModel
{
	public static class ContourHeightHelper
	{
		public static double GetContourHeight(IAreaContour contour)
		{
			Guard.ThrowIf.Argument.IsNull(contour, nameof(contour));

			// Cases are tested top to bottom, so a contour that implements several of these
			// interfaces gets the first match; any other contour kind yields 0.
			switch (contour)
			{
				case IRoomContour roomContour:
					return roomContour.RoomHeightMm;
				case IScsFloorContour floorContour:
					return floorContour.FloorHeightMm;
				case IBimBuildingAreaContour building:
					return building.Height;
				case IBimZoneAreaContour zone:
					return zone.Height;
				case IBimTerritoryAreaContour territory:
					return territory.Height;
				default:
					return 0d;
			}
		}
	}
}
