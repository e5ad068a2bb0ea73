
namespace Prisarix.CAE.RoomsAndFloors.RevitRoomImport.Interfaces
{
	/// <summary>
	/// Gives the model Revit sends through the exchange pipe.
	/// </summary>
	public interface IModelFromPipeProvider : IModelProvider
	{
	}
}
