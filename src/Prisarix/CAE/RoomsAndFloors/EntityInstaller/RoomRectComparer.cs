/*
 * Orders RoomRect instances by RoomArea in ascending order; null sorts before any instance, and
 * the same reference compares equal.
 */
using System.Collections.Generic;

namespace Prisarix.CAE.RoomsAndFloors.EntityInstaller;

public sealed class RoomRectComparer<T> : IComparer<RoomRect<T>>
{        
    public int Compare(RoomRect<T> x, RoomRect<T> y)
    {
        if (ReferenceEquals(x, y))
        {
            return 0;
        }
        if (y == null)
        {
            return 1;
        }
        if (x == null)
        {
            return -1;
        }
        return x.RoomArea.CompareTo(y.RoomArea);
    }
}
