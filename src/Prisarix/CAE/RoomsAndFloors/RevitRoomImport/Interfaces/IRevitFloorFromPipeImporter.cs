using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces;

namespace Prisarix.CAE.RoomsAndFloors.RevitRoomImport.Interfaces
{
	/// <summary>
	/// Imports the floors and rooms Revit sends through the exchange pipe.
	/// </summary>
	public interface IRevitFloorFromPipeImporter : IFloorImporter
	{
	}
}
