using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces;

namespace Prisarix.CAE.RoomsAndFloors.RevitRoomImport.Interfaces
{
	/// <summary>
	/// Imports the floors and rooms of a Revit export file.
	/// </summary>
	public interface IRevitFloorImporter : IFloorImporter
	{
	}
}
