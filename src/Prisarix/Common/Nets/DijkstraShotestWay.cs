/*
 * One search result: the reached joint and the bridges leading to it from the start, in order;
 * IsExist is false for a default value.
 */
using System.Collections.Generic;

namespace Prisarix.Common.Nets
{
    public struct DijkstraShotestWay
    {
        public IDijkstraJoint target { get; set; }
        public List<DijkstraTraceBridge> bridges { get; set; }

        public bool IsExist()
        {
            return target != null && bridges != null && bridges.Count > 0;
        }
    }
}
