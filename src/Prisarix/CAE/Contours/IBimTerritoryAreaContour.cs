using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.RayTracing;
using System.Windows;
using System.Windows.Media.Media3D;

namespace Prisarix.CAE.Contours;

/// <summary>
/// Территория БИМ.
/// </summary>
public interface IBimTerritoryAreaContour : 
    IBimAreaContour, 
    IRectangleCalculator
{
    /// <summary>
    /// Основной идентификатор контура в БД.
    /// </summary>
    string Id { get; }
}
