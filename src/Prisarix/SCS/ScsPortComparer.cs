/*
 * Orders SCS ports for listing, both as ports and as object references that wrap ports. A
 * reference comparison unwraps both sides to IScsPort and delegates. A port comparison falls
 * through building index, room index, contour order, workplace and finally position within the
 * workplace.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE.RoomsAndFloors;

namespace Prisarix.SCS
{
    public class ScsPortComparer : IComparer<IScsPort>, IComparer<AcadObjectRef>
    {
        /// <summary>
        /// The port order of two object references, usable as a Comparison delegate.
        /// </summary>
        public int Compare(AcadObjectRef x, AcadObjectRef y) => ((IComparer<AcadObjectRef>)this).Compare(x, y);

        int IComparer<AcadObjectRef>.Compare(AcadObjectRef x, AcadObjectRef y)
        {
            // Null references sort first; references that don't point at ports compare as equal,
            // so the comparer gives them no order.
            if (x == y) return 0;
            if (y == null) return 1;
            if (x == null) return -1;

            if (!(x.RefObject is IScsPort ports) || !(y.RefObject is IScsPort ports2)) return 0;
            return ((IComparer<IScsPort>)this).Compare(ports, ports2);
        }

        int IComparer<IScsPort>.Compare(IScsPort x, IScsPort y)
        {
            if (x == y) return 0;
            if (y == null) return 1;
            if (x == null) return -1;

            var rUserX = x.PortRoom;
            var rUserY = y.PortRoom;

            // Ports without a room sort before ports that have one.
            if (rUserX == null && rUserY == null) return 0;
            if (rUserX == null) return -1;
            if (rUserY == null) return 1;

            int result = rUserX.BuildingIndex.CompareTo(rUserY.BuildingIndex);
            if (result != 0) return result;

            result = rUserX.RoomIndexD.CompareTo(rUserY.RoomIndexD);
            if (result != 0) return result;

            // Distinct rooms that tie on both indices are settled by ContourComparer.
            if (rUserX != rUserY)
            {
                return ContourComparer.Comparison(rUserX, rUserY);
            }

            ScsWorkPlace wpX = GetWorkPlace(x);
            ScsWorkPlace wpY = GetWorkPlace(y);

            // Within one room, ports with no ScsWorkPlace owner sort before those with one.
            if (wpX == null || wpY == null)
            {
                if (wpX != null) return 1;
                if (wpY != null) return -1;
                return 0;
            }
            // Workplaces with the same RoomUserIndex fall back to their order in the room's
            // AreaObjects. Otherwise -1 sorts last, so indices 3 and -1 put 3 first, and other
            // values compare numerically.
            if (wpX != wpY)
            {
                if (wpX.RoomUserIndex == wpY.RoomUserIndex)
                {
                    return rUserX.AreaObjects.IndexOf(wpX).CompareTo(rUserX.AreaObjects.IndexOf(wpY));
                }
                if (wpX.RoomUserIndex == -1) return 1;
                if (wpY.RoomUserIndex == -1) return -1;
                return wpX.RoomUserIndex.CompareTo(wpY.RoomUserIndex);
            }

            // In the same workplace, whichever port appears first in WpPorts sorts first; ports
            // missing from the list compare equal.
            foreach (var wpPort in wpX.WpPorts)
            {
                if (wpPort == x)
                {
                    return -1;
                }
                if (wpPort == y)
                {
                    return 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Only a ScsWorkPlace main node owner counts; any other owner yields null.
        /// </summary>
        private ScsWorkPlace GetWorkPlace(IScsPort port)
        {
            if (port.MainAcadNodeOwner is ScsWorkPlace workPlace)
            {
                return workPlace;
            }

            return null;
        }
    }
}
