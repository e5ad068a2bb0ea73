
namespace Prisarix.CAE.RoomsAndFloors.RevitRoomImport.Interfaces
{
	/// <summary>
	/// Gives the model of a Revit export file the user picks.
	/// </summary>
	public interface IModelFromFileProvider : IModelProvider
	{
	}
}
