/*
 * Numbers rooms in a net. Rooms and floors are loaded, buildings are listed, and rooms are
 * numbered for the whole net or for one selected contour.
 */
using Prisarix.Acad;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using System.Collections.Generic;

namespace Prisarix.CAE.Module.BuildingModel.RoomServices;

public interface IRoomNumeratorService : IBuildingModelRoomNumerator
{
	void LoadRoomsAndFloors(IAcadNet net);

	IEnumerable<BuildingWrp> GetBuildings(IAcadNet net);

	void NumberRooms(IAcadNet net);

	void NumberFloorRooms(AcadContour selectedContour, IAcadNet net);

	/// <summary>
	/// Manual form of NumberFloorRooms that takes the same arguments.
	/// </summary>
	void NumberManualFloorRooms(AcadContour selectedContour, IAcadNet net);

	void SpdsRoomImport();
}
