/*
 * Puts ports that have a room first, ordered by ScsPortComparer, then room-less ports in their
 * input order. This places room-less ports last, although the comparer alone would put them first.
 */
using System.Collections.Generic;
using Prisarix.Studio;

namespace Prisarix.SCS
{
    public class ScsPortSorter
    {
        public IEnumerable<IScsPort> SortPorts(IEnumerable<IScsPort> ports)
        {
            List<IScsPort> withRoom = new List<IScsPort>();
            List<IScsPort> noRoom = new List<IScsPort>();
            foreach (var port in ports)
            {
                if (port.PortRoom == null)
                {
                    noRoom.Add(port);
                }
                else
                {
                    withRoom.Add(port);
                }
            }

            withRoom.InsertionSort(new ScsPortComparer());

            List<IScsPort> res = new List<IScsPort>();
            res.AddRange(withRoom);
            res.AddRange(noRoom);

            return res;
        }

    }
}
