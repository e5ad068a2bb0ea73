/*
 * A room is a process model provider exposing its room contour.
 */
using Prisarix.Acad;
using Prisarix.CAE.RoomsAndFloors;

namespace Prisarix.CAE.BuildingModel;

public interface IRoom : IProcessModelProvider
{
    IRoomContour Contour { get; }
}
