/*
 * Defines an empty marker attribute and two comparers that order room slaves by RoomIndex and put
 * items that are not room slaves first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Contours;
using Prisarix.Reflection;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.RoomsAndFloors
{
    public class RoomExplFieldAttribute : ItemAttribute
    {
    }
    /// <summary>
    /// Orders items of any T by IRoomSlave.RoomIndex, ascending. Items that are not IRoomSlave
    /// compare equal to each other and sort before all room slaves, so indices 3 and 1 plus one
    /// non-slave come out as non-slave, 1, 3.
    /// </summary>
    public class ScsRoomObjectOrderSort<T> : IComparer<T>
    {
        int IComparer<T>.Compare(T x, T y)
        {
            var xRoom = x as IRoomSlave;
            var yRoom = y as IRoomSlave;
            if (xRoom == null && yRoom == null)
            {
                return 0;
            }
            if (xRoom == null)
            {
                return -1;
            }
            if (yRoom == null)
            {
                return 1;
            }
            return xRoom.RoomIndex.CompareTo(yRoom.RoomIndex);
        }
    }
    /// <summary>
    /// Applies the same ordering to the objects the references point to. A null reference sorts
    /// before everything, including references to objects that are not room slaves.
    /// </summary>
    internal class RoomSlaveSort : IComparer<AcadObjectRef>
    {
        int IComparer<AcadObjectRef>.Compare(AcadObjectRef x, AcadObjectRef y)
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
            var xRoom = x.RefObject as IRoomSlave;
            var yRoom = y.RefObject as IRoomSlave;
            if (xRoom == null && yRoom == null)
            {
                return 0;
            }
            if (xRoom == null)
            {
                return -1;
            }
            if (yRoom == null)
            {
                return 1;
            }
            return xRoom.RoomIndex.CompareTo(yRoom.RoomIndex);
        }
    }
}
