using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces;

namespace Prisarix.CAE.RoomsAndFloors.EvosRoomImport.Interfaces
{
	/// <summary>
	/// Lets the user pick the building and floor of a collaboration server product to import.
	/// </summary>
	public interface IEvosBuildingUserFilter : IBuildingUserFilter
	{
	}
}
