using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces;

namespace Prisarix.CAE.RoomsAndFloors.IfcRoomImport.Interfaces
{
	/// <summary>
	/// The buildings of an IFC file the user picks.
	/// </summary>
	public interface IIfcBuildingImporter : IBuildingImporter
	{
	}
}
