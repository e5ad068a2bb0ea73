using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces;

namespace Prisarix.CAE.RoomsAndFloors.IfcRoomImport.Interfaces
{
	/// <summary>
	/// Lets the user pick the building and floor of an IFC file to import.
	/// </summary>
	public interface IIfcBuildingUserFilter : IBuildingUserFilter
	{
	}
}
