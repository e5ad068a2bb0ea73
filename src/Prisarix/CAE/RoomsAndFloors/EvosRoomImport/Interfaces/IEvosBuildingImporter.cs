using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces;

namespace Prisarix.CAE.RoomsAndFloors.EvosRoomImport.Interfaces
{
	/// <summary>
	/// The buildings of a product of the collaboration server.
	/// </summary>
	public interface IEvosBuildingImporter : IBuildingImporter
	{
	}
}
