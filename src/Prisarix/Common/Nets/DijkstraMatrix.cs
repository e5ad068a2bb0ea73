/*
 * Runs the shortest-path search over the bridge matrix and packages the results for lookup by
 * joint. DoDei relaxes bridges in FIFO order and re-queues a joint whenever its distance drops. It
 * keeps, for each reached joint, its own list of the bridges leading to it. DijkstraResult then
 * finds a joint's path by linear search.
 */
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Common.Nets
{
    internal sealed class DijkstraMatrix
    {
        public DijkstraMatrix(int dim) { Matrix = new PhantomMatrix(dim); }

        internal PhantomMatrix Matrix { get; }

        public DijkstraResult DoDei(int startPoint, IReadOnlyList<IDijkstraJoint> jointList, object filterObject)
        {
            Queue<int> queue = new Queue<int>();
            var shortestDist = new Dictionary<int, double>();
            var prevJoints = new Dictionary<int, IDijkstraJoint>();
            var pathWays = new Dictionary<int, List<DijkstraTraceBridge>>();
            shortestDist[startPoint] = 0;
            queue.Enqueue(startPoint);

            while (queue.Count > 0)
            {
                var currentJointId = queue.Dequeue();

                foreach (var nextBridge in Matrix[currentJointId])
                {
                    if (nextBridge.Value == null)
                        continue;

                    // For a merged cell this returns the cheapest bridge under the filter; a null
                    // bridge or a NaN cost means the link is closed for this filter.
                    var nextJointId = nextBridge.Key; var pathBridge = nextBridge.Value.GetBridgeMinCost(filterObject, out var edgeCost);

                    if (pathBridge == null || double.IsNaN(edgeCost))
                        continue;

                    if (!shortestDist.TryGetValue(nextJointId, out var nextShortestDist))
                        nextShortestDist = double.PositiveInfinity;

                    if (!shortestDist.TryGetValue(currentJointId, out var curShortestDist))
                        curShortestDist = double.PositiveInfinity;

                    if (nextShortestDist <= curShortestDist + edgeCost)
                        continue;
                    // A finite distance means the joint was queued before, and removing it first
                    // keeps a single copy queued. Example: A-B 5, B-C 2, A-C 10 from A sets C to
                    // 10, then the step via B lowers C to 7 with path [AB, BC].
                    if (!double.IsPositiveInfinity(nextShortestDist))
                    {
                        queue = queue.ExcludeVertex(nextJointId);
                    }

                    shortestDist[nextJointId] = curShortestDist + edgeCost;

                    // The start joint has no stored path, so its neighbours get a one-bridge path.
                    if (!pathWays.TryGetValue(currentJointId, out var pathList))
                    {
                        pathList = new List<DijkstraTraceBridge>();
                    }

                    if (!pathWays.TryGetValue(nextJointId, out var wayPathList))
                    {
                        wayPathList = new List<DijkstraTraceBridge>(pathList.Count + 1);
                        pathWays.Add(nextJointId, wayPathList);
                    }
                    else
                    {
                        wayPathList.Clear();
                    }

                    wayPathList.AddRange(pathList); wayPathList.Add(pathBridge);

                    // Keys mark every joint whose distance was lowered; the start joint gets an
                    // entry only if some path back to it costs less than zero.
                    prevJoints[nextJointId] = jointList[nextJointId];
                    queue.Enqueue(nextJointId);
                }
            }

            var wayArray = new DijkstraShotestWay[prevJoints.Count];
            var i = 0;

            foreach (var prevJ in prevJoints)
            {
                wayArray[i].target = prevJoints[prevJ.Key];
                wayArray[i].bridges = pathWays[prevJ.Key];

                i++;
            }

            return new DijkstraResult(wayArray);
        }
    }

    public struct DijkstraResult
    {
        public DijkstraResult(DijkstraShotestWay[] ways)
        {
            ShortestWays = ways;
        }

        private DijkstraShotestWay[] ShortestWays { get; }

        /// <summary>
        /// Returns a default way, with null target and bridges, for a joint that was not reached.
        /// </summary>
        public DijkstraShotestWay GetWay(IDijkstraJoint joint)
        {
            return ShortestWays.FirstOrDefault(way => way.target == joint);
        }
    }
}
