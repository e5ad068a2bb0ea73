/*
 * Works out how to bring drawn objects in line with desired items, pairing them by SpatialKey.
 * Desired items are deduplicated first, then at most one drawn object per wanted key is chosen as
 * its match. Every other drawn object is deleted, desired items without a match are installed, and
 * matches whose hash differs are updated, all in input order.
 */
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Prisarix.ObjectLib.Spatial.Plans;

/// <summary>
///     Drawing reconciliation plan.
/// </summary>
public static class PlanReconciliation
{
    /// <summary>
    ///     Returns a stable deduplicated items and install/update/delete actions for the drawing.
    /// </summary>
    /// <typeparam name="TId">Drawing object id.</typeparam>
    /// <param name="desired">Desired items.</param>
    /// <param name="actual">Drawing objects with caller-owned identities.</param>
    /// <returns>Stable install, update and delete actions.</returns>
    public static PlanActions<TId> Of<TId>(
        ImmutableArray<PlanItem> desired,
        ImmutableArray<PlanObject<TId>> actual)
    {
        // The first item with a key wins: for desired keys A, B, A the plan keeps the first A and
        // B and drops the second A.
        var distinct = new Dictionary<SpatialKey, PlanItem>();
        var items = ImmutableArray.CreateBuilder<PlanItem>();
        foreach (var item in desired)
            if (distinct.TryAdd(item.Key, item))
                items.Add(item);

        // The first drawn object with a wanted key is kept, and a later one replaces it only if it
        // fixes a hash mismatch. With wanted hash h and drawn hashes x, h, h, the second replaces
        // the first and the third is ignored.
        var matches = new Dictionary<SpatialKey, PlanObject<TId>>();
        foreach (var drawn in actual)
            if (!drawn.Key.IsEmpty && distinct.TryGetValue(drawn.Key, out var wanted) &&
                (!matches.TryGetValue(drawn.Key, out var kept) ||
                 kept.Hash != wanted.Hash && drawn.Hash == wanted.Hash))
                matches[drawn.Key] = drawn;

        // Drawn objects with empty keys or unwanted keys are deleted, and so are duplicates
        // sharing a key whose id differs from the chosen match's id.
        var comparer = EqualityComparer<TId>.Default;
        var deletes = ImmutableArray.CreateBuilder<TId>();
        foreach (var drawn in actual)
            if (drawn.Key.IsEmpty || !matches.TryGetValue(drawn.Key, out var wanted) ||
                !comparer.Equals(wanted.Id, drawn.Id))
                deletes.Add(drawn.Id);

        var updates = ImmutableArray.CreateBuilder<(TId Id, PlanItem Item)>();
        var installs = ImmutableArray.CreateBuilder<PlanItem>();
        foreach (var item in items)
            if (!matches.TryGetValue(item.Key, out var drawn))
                installs.Add(item);
            else
            {
                // A match whose hash already equals the item's needs no action.
                if (drawn.Hash != item.Hash)
                    updates.Add((drawn.Id, item));
            }

        return new PlanActions<TId>(deletes.ToImmutable(), updates.ToImmutable(), installs.ToImmutable());
    }
}
