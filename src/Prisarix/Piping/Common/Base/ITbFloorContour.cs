using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.Piping.Common.Base
{
    /// <summary>
    /// A floor contour of the piping parts: the floor's height and level on the plan.
    /// </summary>
    public interface ITbFloorContour : IAcadContour, IBuildingModelFloorContour
    {
    }
}
