using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces;

namespace Prisarix.CAE.RoomsAndFloors.IfcRoomImport.Interfaces
{
	/// <summary>
	/// Imports the floors and rooms of an IFC file.
	/// </summary>
	public interface IIfcFloorImporter : IFloorImporter
	{
	}
}
