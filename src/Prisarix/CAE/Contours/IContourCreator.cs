/*
 * Builds a contour of the requested reference type from a list of contour segment bounds.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.CAE.Contours;

public interface IContourCreator
{
    T CreateContourByBounds<T>(List<ContourSegmentElement> bounds) where T : class, IAcadContour;
}
