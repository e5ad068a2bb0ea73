/*
 * Combines the contour, CCTV, sound and light transparency, and local coordinate system contracts
 * into one BIM area contour with a settable name and height.
 */
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.RayTracing;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media.Media3D;

namespace Prisarix.CAE.Contours;

public interface IBimAreaContour : 
    IAcadContour,
    ICctvTransparentContour,
    ISoundTransparentContour,
    ILocalCoordinateSystemContour,
    ILightTransparentContour
{
	public string Name { get; set; }
	public double Height { get; set; }
}
