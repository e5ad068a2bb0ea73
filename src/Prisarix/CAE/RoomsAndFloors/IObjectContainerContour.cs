using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.CAE.RoomsAndFloors;

/// <summary>
/// A contour that holds the objects placed inside it (a room): the objects are its area objects,
/// and it is itself an area object of the floor contour it lies in.
/// </summary>
public interface IObjectContainerContour : IAreaContour
{
	/// <summary>
	/// The number the contour is known by (a room's name), as checks report it.
	/// </summary>
	string Number { get; }
}
