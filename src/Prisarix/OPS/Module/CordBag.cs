/*
 * Totals wire lengths per cord, keyed by the cord's DbId. AddCord adds to a total, and Result
 * builds a new cord-to-total dictionary on each read.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Data;
using Prisarix.Extensions;
using UnionCord = Prisarix.SCS.ScsCord;

namespace Prisarix.OPS.Module
{
    /// <summary>
    ///     Контейнер длин провода
    /// </summary>
    sealed class CordBag
    {
        private readonly Dictionary<int, double> _lengthData = new Dictionary<int, double>();
        private readonly SortedDictionary<int, UnionCord> _cords = new SortedDictionary<int, UnionCord>();

        public void AddCord(UnionCord usingCord, double length)
        {
            if (usingCord == null)
                return;
            if (usingCord.IsEmptyDbRef())
                return;
            // Lengths within 0.00001 of zero are dropped, so such a call creates no entry.
            // Negative lengths pass this check and reduce the total.
            if (length.EqualsWithEpsilon(0.0, 0.00001))
                return;

            // The first cord object seen for an id is kept. Later objects with the same DbId only
            // add to its total, e.g. 2.5 then 1.5 gives 4.0.
            if (!_cords.TryGetValue(usingCord.DbId, out _))
            {
                _lengthData.Add(usingCord.DbId, 0);
                _cords.Add(usingCord.DbId, usingCord);
            }
            _lengthData[usingCord.DbId] += length;
        }

        public IDictionary<UnionCord, double> Result => _lengthData.ToDictionary(iter => _cords[iter.Key], iter => iter.Value);
    }
}
