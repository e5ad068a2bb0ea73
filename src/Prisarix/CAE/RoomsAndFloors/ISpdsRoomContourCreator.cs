/*
 * Declares a parameterless operation that creates room contours from Spds data.
 */
namespace Prisarix.CAE.RoomsAndFloors;

public interface ISpdsRoomContourCreator
{
	void CreateRoomsFromSpds();
}
