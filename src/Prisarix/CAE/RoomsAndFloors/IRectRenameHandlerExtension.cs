/*
 * Receives a rectangle rename as a pair of strings: the old name and the new name.
 */
namespace Prisarix.CAE.RoomsAndFloors;

public interface IRectRenameHandlerExtension
{
	void OnRectNameChanged(string oldName, string newName);
}
