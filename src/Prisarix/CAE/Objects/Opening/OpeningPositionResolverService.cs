/*
 * Finds which rooms or floors an opening kit connects and writes their display names to the kit's
 * From and To. It also stores the From contour on the kit, then saves the kit. The search distance
 * comes from the largest size of the kit's database openings. Horizontal kits probe room contours
 * at two points on either side of the kit. Vertical kits compare the kit's own floor with the
 * floor reached above or below it. GetBottomFloor reuses the vertical floor search to pick the
 * lower floor of the pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Net;
using Prisarix.CAE.Db.DbDevice.Opening;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.CAE.Db.Space;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Objects.Opening;

[Component]
public sealed class OpeningPositionResolverService : IOpeningPositionResolverService
{

	/// <summary>
	/// Used as a room name when a contour has none, as the whole name of an unrecognized or missing
	/// contour, and in the names set when the kit has no openings.
	/// </summary>
	private const string EmptyRoomOrFloorPlaceholder = "-";

	private sealed record OpeningContours(IAreaContour From, IAreaContour To);

	public void UpdateRoomsForOpening(IAcadNet net)
	{
		var openings = net.GetNodes<AcadOpeningKit>();
		foreach (var opening in openings)
		{
			UpdateOpeningRooms(opening);
		}
	}

	private void UpdateOpeningRooms(AcadOpeningKit opening)
	{
		// A kit without database openings gets placeholder names, is saved, and skips the contour
		// search.
		IList<DbOpening> dbOpenings = GetDbOpenings(opening);
		if (dbOpenings.Count == 0)
		{
			SetEmptyRooms(opening);
			opening.SaveMe();
			return;
		}
		double length = GetOpeningLength(dbOpenings);
		OpeningContours contours = GetContoursForOpening(opening, length);
		// A reversed kit swaps its two contours, so FromContour becomes the contour found on the
		// other side.
		if (opening.IsReversed)
		{
			contours = new OpeningContours(contours.To, contours.From);
		}
		var roomFloorNames = GetRoomFloorNames(contours);
		// After sorting, From and To hold the two names in string order whatever IsReversed says.
		// Only FromContour follows the reversal.
		roomFloorNames.Sort();
		opening.From = roomFloorNames[0];
		opening.To = roomFloorNames[1];
		opening.FromContour = contours.From;
		opening.SaveMe();
	}

	private void SetEmptyRooms(AcadOpeningKit opening)
	{
		opening.From = string.Format(PlatformLocalizationDictionary.mainWindow_emptyObjNamePattern.GetLocalizedString(), EmptyRoomOrFloorPlaceholder);
		opening.To = string.Format(PlatformLocalizationDictionary.mainWindow_emptyObjNamePattern.GetLocalizedString(), EmptyRoomOrFloorPlaceholder);
	}

	private List<string> GetRoomFloorNames(OpeningContours contours)
	{
		return [GetContourName(contours.From), GetContourName(contours.To)];
	}

	private OpeningContours GetContoursForOpening(AcadOpeningKit acadOpeningKit, double length)
	{
		if (acadOpeningKit.Orientation == ObjectOrientation.Horizontal)
		{
			// Any orientation other than Horizontal goes down the vertical floor path.
			GetRoomsForHorizontalOpening(acadOpeningKit, length, out RoomContour contour1, out RoomContour contour2);
			return new OpeningContours(contour1, contour2);
		}
		GetFloorsForVerticalOpening(acadOpeningKit, length, out var contour, out var nearbyFloor);
		// Either floor here can be null, for example when the kit has no floor contour.
		// GetContourName turns a null contour into the placeholder.
		return new OpeningContours(contour!, nearbyFloor!);
	}

	private string GetContourName(IAreaContour contour)
	{
		// A null contour matches neither pattern and falls through to the bare placeholder.
		if (contour is RoomContour roomContour)
		{
			return string.Format(PlatformLocalizationDictionary.mainWindow_emptyObjNamePattern.GetLocalizedString(), roomContour.ContourName ?? EmptyRoomOrFloorPlaceholder);
		}
		if (contour is IBuildingModelFloorContour floorContour)
		{
			return string.Format(PlatformLocalizationDictionary.mainWindow_floorNamePattern.GetLocalizedString(), floorContour.RoomFloor);
		}
		return EmptyRoomOrFloorPlaceholder;
	}

	public IBuildingModelFloorContour? GetBottomFloor(AcadOpeningKit openingKit)
	{
		// Returns null when the kit has no openings or no floor contour, or when the nearby floor
		// is the kit's own floor. Otherwise it returns the lower of the two by absolute height.
		var dbOpenings = GetDbOpenings(openingKit);
		if (dbOpenings.Count <= 0)
		{
			return null;
		}
		var length = GetOpeningLength(dbOpenings);
		var floorContour = openingKit.AreaContours.OfType<IBuildingModelFloorContour>().FirstOrDefault();
		if (floorContour is null)
		{
			return null;
		}
		var nearbyFloor = GetNearbyFloorContour(openingKit, floorContour, length);
		if (nearbyFloor?.RoomFloor == floorContour.RoomFloor)
		{
			return null;
		}
		// With a null nearby floor, the lifted comparison is false, so the kit's own floor is
		// returned.
		return nearbyFloor?.FloorAbsolutHeight < floorContour.FloorAbsolutHeight
			? nearbyFloor
			: floorContour;
	}

	private void GetRoomsForHorizontalOpening(AcadOpeningKit acadOpeningKit, double length, out RoomContour contour1, out RoomContour contour2)
	{
		// The probe points end up 0.6 times the length from the center. For example, a length of
		// 1000 gives 1200, and dividing by 2 places each point 600 from the kit along its rotation
		// direction, one on each side.
		var halfAreaLength = (length * 1.2);
		Point3d center = acadOpeningKit.AreaPosition;
		Point3d direction = acadOpeningKit.GetUgoRotation();
		var point1 = center + direction.Normalize() * halfAreaLength / 2;
		var point2 = center - direction.Normalize() * halfAreaLength / 2;
		contour1 = (RoomContour)acadOpeningKit.Net.ModelAreaData.GetAreaForPoint<RoomContour>(point1, acadOpeningKit.AcId.paperId, true)!;
		contour2 = (RoomContour)acadOpeningKit.Net.ModelAreaData.GetAreaForPoint<RoomContour>(point2, acadOpeningKit.AcId.paperId, true)!;
	}

	private void GetFloorsForVerticalOpening(AcadOpeningKit acadOpeningKit, double length, out IBuildingModelFloorContour? floorContour, out IBuildingModelFloorContour? nearbyFloor)
	{
		nearbyFloor = null;
		floorContour = acadOpeningKit.AreaContours.OfType<IBuildingModelFloorContour>().FirstOrDefault();
		if (floorContour is not null)
		{
			nearbyFloor = GetNearbyFloorContour(acadOpeningKit, floorContour, length);
		}
	}

	/// <summary>
	/// Picks the floor reached at 1.2 times the length below or above the mounting height. Example:
	/// a floor at 3000 that is 3000 high, with a mounting height of 1500 and a length of 500, gives
	/// limits of 3900 and 5100. Both lie inside 3000 to 6000, so the same floor is returned. With a
	/// mounting height of 200 the lower limit is 2600, so the floor containing 2600 is searched
	/// for.
	/// </summary>
	private IBuildingModelFloorContour GetNearbyFloorContour(AcadOpeningKit acadOpeningKit, IBuildingModelFloorContour floorContour, double length)
	{
		var halfAreaLength = length * 1.2;
		var limit1 = floorContour.FloorAbsolutHeight + acadOpeningKit.MountingHeightMm - halfAreaLength;
		var limit2 = floorContour.FloorAbsolutHeight + acadOpeningKit.MountingHeightMm + halfAreaLength;
		if (limit1 > floorContour.FloorAbsolutHeight && limit2 < floorContour.FloorAbsolutHeight + floorContour.RoomFloorHeight)
		{
			return floorContour;
		}
		// The lower limit is checked first, so when both limits leave the floor, the floor below
		// is chosen.
		if (limit1 < floorContour.FloorAbsolutHeight)
		{
			return FindFloorContourByHeight(acadOpeningKit.Net, limit1)!;
		}
		if (limit2 > (floorContour.FloorAbsolutHeight + floorContour.RoomFloorHeight))
		{
			return FindFloorContourByHeight(acadOpeningKit.Net, limit2)!;
		}
		return null!;
	}

	private IBuildingModelFloorContour? FindFloorContourByHeight(IAcadNet net, double height)
	{
		// Floors are scanned in net order, and the first one whose range contains the height wins.
		// The range bounds are inclusive, so a height exactly on a shared boundary matches
		// whichever floor comes first.
		foreach (var floorContour in net.GetNodes<IBuildingModelFloorContour>())
		{
			if (height >= floorContour.FloorAbsolutHeight && height <= (floorContour.FloorAbsolutHeight + floorContour.RoomFloorHeight))
			{
				return floorContour;
			}
		}
		return null;
	}

	private IList<DbOpening> GetDbOpenings(AcadOpeningKit acadOpeningKit)
	{
		// The empty reference kit counts as having no database openings.
		if (acadOpeningKit.Db is {} dbOpeningKit && dbOpeningKit != DbOpeningKit.EmptyObjRef)
		{
			// Every non-null child must be a DbUtilityUnit, because the cast throws otherwise.
			// Only utility objects that are DbOpening are kept.
			return dbOpeningKit.GetChildren<DbSpaceElement>()
				.WhereNotNull()
				.Select(s => ((DbUtilityUnit)s).UtilityObject)
				.OfType<DbOpening>()
				.ToList();
		}

		return new List<DbOpening>();
	}

	private double GetOpeningLength(IList<DbOpening> openings)
	{
		// Starting at 1 keeps the length positive. For example, kit-form openings of depth 300 and
		// 800 give 800, and an empty list gives 1.
		double maxLength = 1;
		foreach (var dbOpening in openings)
		{
			// Kit-form openings are measured by depth, and all other forms by length.
			var length = dbOpening.Form == OpeningForm.Kit ? dbOpening.Depth : dbOpening.Length;
			maxLength = Math.Max(maxLength, length);
		}
		return maxLength;
	}
}
