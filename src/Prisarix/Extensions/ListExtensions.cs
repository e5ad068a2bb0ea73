using System;
using System.Collections.Generic;

namespace Prisarix.Extensions
{
    /// <summary>
    /// List operations the BCL lacks.
    /// </summary>
    public static class ListExtensions
    {
        /// <summary>
        /// Removes the last item of the list and returns it, as a stack would.
        /// </summary>
        /// <exception cref="InvalidOperationException">The list is empty.</exception>
        public static T Pop<T>(this IList<T> list)
        {
            if (list == null) throw new ArgumentNullException(nameof(list));
            if (list.Count == 0) throw new InvalidOperationException("The list has no items.");
            var last = list.Count - 1;
            var item = list[last];
            list.RemoveAt(last);
            return item;
        }
    }
}
