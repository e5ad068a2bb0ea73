using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces;

namespace Prisarix.CAE.RoomsAndFloors.RevitRoomImport.Interfaces
{
	/// <summary>
	/// The buildings of a model exported from Revit, read through the model provider it was made with.
	/// </summary>
	public interface IRevitBuildingImporter : IBuildingImporter
	{
	}
}
