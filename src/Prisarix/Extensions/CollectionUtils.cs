using System;
using System.Collections.Generic;

namespace Prisarix.Extensions
{
    /// <summary>
    /// Small helpers for filling collections.
    /// </summary>
    public static class CollectionUtils
    {
        /// <summary>
        /// Adds <paramref name="item"/> to <paramref name="collection"/> unless it is null.
        /// </summary>
        /// <returns>Whether the item was added.</returns>
        public static bool AddIfNotNull<T>(ICollection<T> collection, T item)
        {
            if (collection == null)
                throw new ArgumentNullException(nameof(collection));
            if (item == null)
                return false;
            collection.Add(item);
            return true;
        }
    }
}
