/*
 * Combines several Dijkstra filters into one. A segment costs the largest value any filter
 * reports, and a NaN from any filter makes the whole cost NaN.
 */
using Prisarix.Common.Nets;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.OPS.BusBuilder
{
    public sealed class MultiDijkstraFilter : IDijkstraFilter
    {
        private readonly IReadOnlyList<IDijkstraFilter> _dijkstraFilters;

        public MultiDijkstraFilter(IReadOnlyList<IDijkstraFilter> dijkstraFilters)
        {
            Guard.ThrowIf.Argument.IsNull(dijkstraFilters);
            // An empty list is rejected, so the result can never stay at double.MinValue.
            Guard.ThrowIf.Argument.IsZero(dijkstraFilters.Count);
            _dijkstraFilters = dijkstraFilters;
        }

        public double GetSegmentCost(IDijkstraSegment dijkstraSegment)
        {
            Guard.ThrowIf.Argument.IsNull(dijkstraSegment);
            var max = double.MinValue;

            for (var i = 0; i < _dijkstraFilters.Count; i++)
            {
                var cost = _dijkstraFilters[i].GetSegmentCost(dijkstraSegment);
                // For example, costs 1.5, 4 and 2 give 4, while 1.5 followed by NaN returns NaN
                // without asking the remaining filters.
                if (double.IsNaN(cost)) return double.NaN;
                if (max < cost)
                {
                    max = cost;
                }
            }

            return max;
        }
        public object FilterObject => null;
    }
}
