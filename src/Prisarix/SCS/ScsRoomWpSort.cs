/*
 * Orders work places by ascending RoomUserIndex. The same reference compares equal, and null sorts
 * before any instance.
 */
using System;
using System.Collections.Generic;
namespace Prisarix.SCS
{
    public class ScsRoomWpSort : IComparer<ScsWorkPlace>
    {
        int IComparer<ScsWorkPlace>.Compare(ScsWorkPlace? x, ScsWorkPlace? y)
        {
            if (ReferenceEquals(x, y)) return 0;
            if (y is null) return 1;
            if (x is null) return -1;
            return x.RoomUserIndex.CompareTo(y.RoomUserIndex);
        }
    }
}
