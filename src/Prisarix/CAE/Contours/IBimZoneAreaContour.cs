/*
 * Describes a zone as a BIM area contour that is also an IRectangleCalculator, with a read-only
 * string identifier.
 */
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.RayTracing;
using System.Windows;
using System.Windows.Media.Media3D;

namespace Prisarix.CAE.Contours;

public interface IBimZoneAreaContour :
    IBimAreaContour,
    IRectangleCalculator
{
	string Id { get; }
}
