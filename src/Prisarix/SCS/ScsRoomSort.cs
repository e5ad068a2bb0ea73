/*
 * Orders room contours by building index and then RoomIndexD, with null first; rooms equal on both
 * give 0, unlike ScsPortComparer, which then consults ContourComparer.
 */
using System.Collections.Generic;
using Prisarix.CAE.RoomsAndFloors;

namespace Prisarix.SCS
{
    public class ScsRoomSort : IComparer<RoomContour>
    {
        public int Compare(RoomContour x, RoomContour y)
        {
            if (x == y) return 0;
            if (y == null) return 1;
            if (x == null) return -1;

            int result = x.BuildingIndex.CompareTo(y.BuildingIndex);
            if (result != 0) return result;

            result = x.RoomIndexD.CompareTo(y.RoomIndexD);
            return result;
        }
    }

}
