/*
 * Contract for assigning net objects to floors and finding objects inside a contour, by type or
 * generically, or the contour of a given type containing a point on a paper.
 */
using System.Collections.Generic;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad;

public interface IAcadNetAreaContourAttacher
{
    void AttachObjectsToFloor(IAcadNet net);
    List<IAreaObject> GetObjectsInsideArea(IAreaContour contour, System.Type objType, bool doPaperBankLoading);
    List<T> GetObjectsInsideArea<T>(IAreaContour contour, bool doPaperBankLoading)
            where T : class, IAreaObject;
    T GetAreaForPoint<T>(IAcadNet net, Point3d pos, int paperId, bool doPaperBankLoading = true)
        where T : class, IAreaContour;
}
