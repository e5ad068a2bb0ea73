using System.Collections.Generic;

namespace Prisarix.Utils.Collections
{
    /// <summary>
    /// Small helpers for filling collections.
    /// </summary>
    public static class CollectionUtils
    {
        /// <summary>
        /// Adds <paramref name="item"/> to <paramref name="collection"/> unless it is null; returns
        /// whether it was added.
        /// </summary>
        public static bool AddIfNotNull<T>(ICollection<T> collection, T item)
            where T : class
        {
            if (item == null)
            {
                return false;
            }

            collection.Add(item);
            return true;
        }
    }
}
