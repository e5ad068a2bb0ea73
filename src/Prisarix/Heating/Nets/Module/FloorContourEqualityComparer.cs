/*
 * Two floor contours are equal when both room floor and building index match; two nulls are equal,
 * and one null is unequal.
 */
using System.Collections.Generic;
using Prisarix.Acad.BuildingModel;

namespace Prisarix.Heating.Nets.Module
{
    public sealed class FloorContourEqualityComparer : IEqualityComparer<IBuildingModelFloorContour>
    {
        public bool Equals(IBuildingModelFloorContour x, IBuildingModelFloorContour y)
        {
            if (x == null || y == null)
                return x == y;
            return x.RoomFloor == y.RoomFloor && x.BuildingIndex == y.BuildingIndex;
        }

        public int GetHashCode(IBuildingModelFloorContour obj)
        {
            // Equal contours share both parts, so this sum agrees with Equals; a null argument
            // throws.
            return obj.BuildingIndex.GetHashCode() + obj.RoomFloor.GetHashCode();
        }
    }
}
