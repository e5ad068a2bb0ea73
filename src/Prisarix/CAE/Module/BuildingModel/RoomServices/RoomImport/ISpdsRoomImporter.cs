/*
 * Runs a room import in one parameterless call with no result.
 */
namespace Prisarix.CAE.Module.BuildingModel.RoomServices.RoomImport;

public interface ISpdsRoomImporter
{
	void Import();
}
