/*
 * Orders tree items by their Text with string.Compare; null items sort before every non-null item.
 */
using Prisarix.Common.Guard;
using System.Collections.Generic;

namespace Prisarix.Studio.Tree
{
    public class ItemTextSorter<T> : IComparer<T> where T : IItem
    {
        public int Compare(T x, T y)
        {
            if (ReferenceEquals(x, y))
            {
                return 0;
            }

            if (y == null)
            {
                return 1;
            }

            if (x == null)
            {
                return -1;
            }

            Guard.ThrowIf.Variable.IsNull(x, nameof(x));
            Guard.ThrowIf.Variable.IsNull(y, nameof(y));

            // string.Compare uses the current culture and is case-sensitive; a null Text sorts
            // before any non-null Text.
            return string.Compare(x.Text, y.Text);
        }
    }
}
