/*
 * Sets a level id on a floor contour from a storey view; it takes both arguments and returns
 * nothing.
 */
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces;

namespace Prisarix.CAE.RoomsAndFloors.EvosRoomImport.Interfaces
{
	public interface IEvosBindingLevelIdUpdater
	{
		void SetLevelId(IBuildingModelFloorContour floor, IBuildingStoreyView storey);
	}
}
