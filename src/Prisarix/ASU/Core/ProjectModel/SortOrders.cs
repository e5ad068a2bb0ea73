using System.Collections.Generic;
using System.Linq;

namespace Prisarix.ASU.Core.ProjectModel;

/// <summary>
/// SORT_ORDER numbering of the project rows.
/// </summary>
internal static class SortOrders
{
    /// <summary>
    /// One past the greatest of the numbers taken; zero when none is.
    /// </summary>
    public static int Next( IEnumerable<int> sortOrders )
    {
        _ = Guard.ThrowIf.Argument.IsNull( sortOrders, nameof( sortOrders ) );
        // The -1 default makes an empty sequence give 0; for { 2, 5 } the result is 6.
        return sortOrders.DefaultIfEmpty( -1 ).Max() + 1;
    }
}
