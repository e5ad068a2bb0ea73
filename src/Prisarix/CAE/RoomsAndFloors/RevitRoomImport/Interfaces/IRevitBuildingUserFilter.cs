using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces;

namespace Prisarix.CAE.RoomsAndFloors.RevitRoomImport.Interfaces
{
	/// <summary>
	/// Lets the user pick the building and floor of a Revit model to import.
	/// </summary>
	public interface IRevitBuildingUserFilter : IBuildingUserFilter
	{
	}
}
