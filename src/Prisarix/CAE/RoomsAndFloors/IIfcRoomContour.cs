namespace Prisarix.CAE.RoomsAndFloors;

/// <summary>
/// A room outline made by the room import from an IFC file.
/// </summary>
public interface IIfcRoomContour : IRoomContour
{
}
