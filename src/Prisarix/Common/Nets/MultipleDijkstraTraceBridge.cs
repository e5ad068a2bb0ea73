/*
 * Holds several bridges for one matrix cell and exposes the cheapest open one, so parallel
 * segments between two joints act as a single link.
 */
using Prisarix.Common.Guard;

using System.Collections.Generic;

namespace Prisarix.Common.Nets
{
    public sealed class MultipleDijkstraTraceBridge : IDijkstraTraceBridge
    {
        private readonly List<IDijkstraTraceBridge> _bridges = new List<IDijkstraTraceBridge>();

        public void AddBridge(IDijkstraTraceBridge dijkstraTraceBridge)
        {
            Guard.ThrowIf.Argument.IsNull(dijkstraTraceBridge, nameof(dijkstraTraceBridge));

            // A bridge already in the list is not added twice, so repeated assignments to a cell
            // do not grow it.
            if (!_bridges.Contains(dijkstraTraceBridge))
                _bridges.Add(dijkstraTraceBridge);
        }

        public DijkstraTraceBridge GetBridgeMinCost(object filter, out double cost)
        {
            cost = double.NaN;
            DijkstraTraceBridge minBridge = null;

            foreach (var s in _bridges)
            {
                var curBridge = s.GetBridgeMinCost(filter, out var curCost);

                if (curBridge == null)
                    continue;

                // A NaN cost so far, whether no bridge has been taken yet or the one taken is
                // closed, is replaced by the next result. Example: costs NaN, 4, 4, 3 pick the
                // last bridge at 3. If all costs are NaN, the last non-null bridge comes back with
                // NaN, which the search skips.
                if (double.IsNaN(cost))
                {
                    minBridge = curBridge; cost = curCost;
                }
                else
                {
                    if (double.IsNaN(curCost) || (curCost >= cost)) // обновляем только в случае если есть уменьшение стоимости. В случае равенства предпочтение отдаём первой найденной
                        continue;

                    cost = curCost;
                    minBridge = curBridge;
                }
            }

            return minBridge;
        }
    }
}
