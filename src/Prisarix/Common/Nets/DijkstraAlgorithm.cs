/*
 * Builds a weighted joint graph from a list of joints and answers single-source shortest-path
 * queries on it. Init numbers the joints by list position, then turns each two-node segment
 * between two joints into a bridge stored in the matrix cell of its endpoints. DoDijkstra needs
 * Init first and a start joint from that list.
 */
using System.Collections.Generic;

namespace Prisarix.Common.Nets
{
    public sealed class DijkstraAlgorithm
    {
        private List<IDijkstraJoint> _jointList = new List<IDijkstraJoint>();
        private DijkstraMatrix _dijkstra = new DijkstraMatrix(0);

        public List<DijkstraTraceBridge> Bridges { get; private set; }

        public void Init(List<IDijkstraJoint> jointObjList)  
        {
            Bridges = new List<DijkstraTraceBridge>();
            _jointList = new List<IDijkstraJoint>(jointObjList);

            for (var index = 0; index < jointObjList.Count; index++)
            {
                IDijkstraJoint obj = jointObjList[index];
                // The index written to DijkstraId is the joint's row and column in the matrix, and
                // it overwrites any value left by an earlier Init.
                obj.DijkstraId = index;
            }

            _dijkstra = new DijkstraMatrix(_jointList.Count);

            for (var index = 0; index < _jointList.Count; index++)
            {
                var curJoint = _jointList[index];
                var links = GetTraceBridges(curJoint);
                Bridges.AddRange(links); // граф не ориентированный

                foreach (var curLink in links)
                {
                    // Parallel segments between the same two joints land in one cell, which the
                    // matrix merges into a MultipleDijkstraTraceBridge.
                    _dijkstra.Matrix[index, curLink.SecondJoint.DijkstraId] = curLink;
                }
            }
        }

        public DijkstraResult DoDijkstra(IDijkstraJoint startJoint, object filterObject = null) { return _dijkstra.DoDei(startJoint.DijkstraId, _jointList, filterObject); }

        public bool IsJoint(IDijkstraJoint joint) { return _jointList.Contains(joint); }

        private static List<DijkstraTraceBridge> GetTraceBridges(IDijkstraJoint fJoint) 
        {
            List<DijkstraTraceBridge> traceBridgeList = new List<DijkstraTraceBridge>();

            foreach (var node in fJoint.Nodes)
            {
                if (!(node is IDijkstraSegment curSegment) || curSegment.Nodes.Count != 2)
                    continue;

                // Picks the segment end that is not fJoint. A segment with fJoint at both ends
                // yields a bridge back to fJoint itself, and an end that is not a joint yields
                // none.
                var secondJoint = (curSegment.Nodes[0] != fJoint ? curSegment.Nodes[0] : curSegment.Nodes[1]) as IDijkstraJoint;

                if (secondJoint != null)
                {
                    traceBridgeList.Add(
                        new DijkstraTraceBridge(fJoint, secondJoint, curSegment, curSegment.Length)); // в случае если это твёрдый сегмент вводим только один мост. Для групп же на всякий пожарный добываем минимальную стоимость уже при обработке пути
                }
            }

            return traceBridgeList;
        }
    }
}
