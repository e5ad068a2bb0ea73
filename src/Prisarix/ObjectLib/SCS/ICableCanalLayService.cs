using System.Collections.Generic;
using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.ObjectLib.SCS
{
    /// <summary>
    /// Lays cable canals along the walls of the given room contours, after the user confirms the
    /// laying settings.
    /// </summary>
    public interface ICableCanalLayService
    {
        void LayCableCanal(IEnumerable<IAcadContour> contours);
    }
}
