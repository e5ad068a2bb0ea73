/*
 * Territory objects combine an area object and an area contour with an area name.
 */
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.CAE.BuildingModel;

public interface ITerritoryObjects : IAreaObject, IAreaContour
{
    string AreaName { get; }
}
