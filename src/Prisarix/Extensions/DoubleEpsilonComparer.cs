using System.Collections.Generic;

namespace Prisarix.Extensions
{
    /// <summary>
    /// Orders doubles, taking two that differ by at most the tolerance as equal.
    /// </summary>
    public sealed class DoubleEpsilonComparer : IComparer<double>
    {
        private readonly double _epsilon;

        /// <summary>
        /// Makes the comparer with the tolerance <paramref name="epsilon"/>.
        /// </summary>
        public DoubleEpsilonComparer(double epsilon)
        {
            _epsilon = epsilon;
        }

        /// <summary>
        /// 0 when the values differ by at most the tolerance, else -1 when <paramref name="x"/> is the smaller and 1 when it is the greater.
        /// </summary>
        public int Compare(double x, double y) => x.CompareWithEpsilon(y, _epsilon);
    }
}
