/*
 * Mark data for a room. It links to the room and floor contours and holds string marks for the
 * building, the floor, the room and the numbering. Each mark tagged with MarkableAttribute carries
 * a localization key.
 */
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.RoomsAndFloors;

namespace Prisarix.CAE.Module.BuildingModel.RoomServices;

public interface IBuildingInfoMark
{
	IRoomContour RoomObj { get; set; }

	IBuildingModelFloorContour FloorObj { get; set; }

	[MarkableAttribute(CaeProjectLocalizationDictionary._Здания)]
	string BuildingMark { get; set; }

	[MarkableAttribute(CaeProjectLocalizationDictionary._Этажа)]
	string FloorMark { get; set; }

	[MarkableAttribute(CaeProjectLocalizationDictionary.RoomNumber)]
	string RoomMark { get; set; }

	/// <summary>
	/// Unlike the other mark strings, it carries no MarkableAttribute.
	/// </summary>
	string NumberInProjectMark { get; set; }

	[MarkableAttribute(CaeProjectLocalizationDictionary.NumberInBuilding)]
	string NumberInBuildingMark { get; set; }

	[MarkableAttribute(CaeProjectLocalizationDictionary.NumberOnFloor)]
	string NumberInFloorMark { get; set; }

	[MarkableAttribute(CaeProjectLocalizationDictionary.NumberInRoom)]
	string NumberInRoomMark { get; set; }
}
