/*
 * Sparse square table of bridges: one dictionary row per joint, keyed by column, so absent cells
 * take no memory. The row count is fixed at construction, and an index outside it throws from the
 * list.
 */
using System.Collections.Generic;

namespace Prisarix.Common.Nets
{
    internal sealed class PhantomMatrix
    {
        private readonly List<Dictionary<int, IDijkstraTraceBridge>> _xList;

        public PhantomMatrix(int dimension)
        {
            _xList = new List<Dictionary<int, IDijkstraTraceBridge>>(dimension);

            for (var k = 0; k < dimension; k++)
            {
                _xList.Add(new Dictionary<int, IDijkstraTraceBridge>());
            }
        }

        public Dictionary<int, IDijkstraTraceBridge> this[int i] => _xList[i];

        public IDijkstraTraceBridge this[int i, int j] { get => this[i].TryGetValue(j, out IDijkstraTraceBridge val) ? val : null;
            set
            {
                var row = this[i];

                // Null is ignored, so a cell can never be cleared through this setter. A first
                // value is stored as is; a second value wraps both into a
                // MultipleDijkstraTraceBridge, and later values join it. Setting b1 and then b2 on
                // [0,1] yields one merged bridge.
                if (value == null)
                    return;

                if (!row.TryGetValue(j, out IDijkstraTraceBridge curVal))
                {
                    row[j] = value;

                    return;
                }

                if (curVal is MultipleDijkstraTraceBridge existingMultiple)
                {
                    existingMultiple.AddBridge(value);
                }
                else
                {
                    var multipleDijkstra = new MultipleDijkstraTraceBridge();

                    if (curVal != null)
                        multipleDijkstra.AddBridge(curVal);

                    multipleDijkstra.AddBridge(value);

                    row[j] = multipleDijkstra;
                }
            }
        }
    }
}
