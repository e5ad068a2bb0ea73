/*
 * Narrows the solid area contour to buildings, adding a read-only integer identifier.
 */
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Contours;
using System.Windows;
using System.Windows.Media.Media3D;

namespace Prisarix.CAE.Contours;

public interface IBimBuildingAreaContour : IBimSolidAreaContour
{
	int Id { get; }
}
