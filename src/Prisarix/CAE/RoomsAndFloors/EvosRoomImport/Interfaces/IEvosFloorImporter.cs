using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces;

namespace Prisarix.CAE.RoomsAndFloors.EvosRoomImport.Interfaces
{
	/// <summary>
	/// Imports the floors and rooms of a product of the collaboration server.
	/// </summary>
	public interface IEvosFloorImporter : IFloorImporter
	{
	}
}
