/*
 * Heights count as read-only exactly when the object has a floor contour with IsAutoSetStandHeight
 * set; a missing contour gives false.
 */
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.VerticalStructures.IFaces;

namespace Prisarix.Acad.Net.VerticalObjects.PropertyReadOnly
{
    public static class IsVerticalStructureObjectHeightsReadOnly
    {
        public static bool IsHeightsReadOnly(
            IVerticalStructureObject structureObject)
        {
            var floor = structureObject
                .GetContour<IBuildingModelFloorContour>();
            return floor is
               { IsAutoSetStandHeight: true };
        }
    }
}
