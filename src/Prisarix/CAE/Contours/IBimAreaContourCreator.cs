/*
 * Extends the bounds-based contour creator with generic factories for territory, zone and building
 * area contours, each constrained to its contour interface.
 */
using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.CAE.Contours;

public interface IBimAreaContourCreator : IContourCreator
{
    T CreateTerritoryAreaContour<T>() where T : class, IBimTerritoryAreaContour;
    T CreateZoneAreaContour<T>() where T : class, IBimZoneAreaContour;
    T CreateBuildingAreaContour<T>() where T : class, IBimBuildingAreaContour;
}
