/*
 * Shared grouping and id helpers for the node creators.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.Builder;

internal static class HierarchyBuilderHelper
{
    public static IEnumerable<IGrouping<TId, TContour>> GroupAndOrderById<TContour, TId>(
        IEnumerable<TContour> contours,
        Func<TContour, TId> getId,
        IComparer<TId>? orderComparer = null)
    {
        // Without a comparer, keys use Comparer<TId>.Default. OrderBy is stable, so contours keep
        // their input order inside each group.
        var comparer = orderComparer ?? Comparer<TId>.Default;

        return contours.GroupBy(getId)
            .OrderBy(static group => group.Key, comparer);
    }

    /// <summary>
    /// Non-blank ids are returned unchanged, without trimming. Only null or whitespace-only ids
    /// such as "  " become empty.
    /// </summary>
    public static string NormalizeId(string? id) => string.IsNullOrWhiteSpace(id) ? string.Empty : id;
}
