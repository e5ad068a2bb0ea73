using System;
using System.Collections.Generic;

namespace Prisarix.Collections.Heap
{
    /// <summary>
    /// A comparer that orders values by a <see cref="Comparison{T}"/>, for the heaps made with a comparer.
    /// </summary>
    public sealed class ComparerByComparison<T> : IComparer<T>
    {
        private readonly Comparison<T> _comparison;

        /// <summary>
        /// A comparer by <paramref name="comparison"/>.
        /// </summary>
        public ComparerByComparison(Comparison<T> comparison)
        {
            _comparison = comparison ?? throw new ArgumentNullException(nameof(comparison));
        }

        /// <inheritdoc/>
        public int Compare(T x, T y) => _comparison(x, y);
    }
}
