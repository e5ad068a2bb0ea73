/*
 * Moves cable-line rows along with link heads when device links are rebuilt. For each link whose
 * head end changed and whose old end heads no link afterwards, the row keyed by the old end is
 * re-pointed at the new end's owner. If a row already sits at the new end, it first takes the
 * moved row's cable catalog data when it has none, and the moved row is deleted. The rows and tree
 * come from ProjectTreeCache, and changes are written through IProjectStore.
 */
using System;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Links;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.Data;
using Prisarix.Guard;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Cables;

/// <summary>
/// Wheels a trunk core along with the moving end of its wire as
/// the base device links under the cable are rebuilt.
/// </summary>
internal sealed class CableLineHeads : INetworkFollower
{
    private readonly IProjectStore     _store;
    private readonly ProjectTreeCache  _tree;

    public CableLineHeads(IProjectStore store, ProjectTreeCache tree)
    {
        Guard.ThrowIf.Argument.IsNull(store, nameof(store));
        Guard.ThrowIf.Argument.IsNull(tree,  nameof(tree));

        _store = store;
        _tree  = tree;
    }

    /// <summary>
    /// Keeps every core's head on the link its wire ends at.
    /// </summary>
    public void Follow(DeviceNetwork before, DeviceNetwork after)
    {
        Guard.ThrowIf.Argument.IsNull(before, nameof(before));
        Guard.ThrowIf.Argument.IsNull(after,  nameof(after));

        // These are the ends that still head some link after the rebuild; a row keyed by one of
        // them is left where it is.
        var heads = after.Links.Select(after.HeadOf).ToHashSet();

        var moves = before.Links
            .Select(link =>
            {
                var aim = before.HeadOf(link);
                // Links are paired across the two networks by row DbId; a link with no twin gets a
                // null was and is dropped by the filter below.
                var twin = after.Links.FirstOrDefault(other =>
                    other.Row.DbId == link.Row.DbId);
                var was = twin is null ? (LinkEnd?)null : after.HeadOf(twin);
                return (aim, was);
            })
            .Where(move => move.was is { } was
                && was != move.aim
                && !heads.Contains(move.aim))
            .Distinct()
            .ToList();

        var tree  = _tree.Current;
        var cores = tree.CableLines.ToList();

        foreach (var (by, to) in moves)
        {
            var key = CableLineKey.OfPort(by);
            // The search runs over the local list, so rows removed in earlier iterations are no
            // longer found.
            var moved = cores.FirstOrDefault(line => CableLineKey.Of(line) == key);
            if (moved is null || to is not { } id)
                continue;

            var target = CableLineKey.OfPort(id);
            var next = cores.FirstOrDefault(other => CableLineKey.Of(other) == target);
            if (next is not null)
                CarryCable(moved, next);

            // owner stays null when a row already occupies the target, so the moved row is deleted
            // instead of doubling that end.
            var owner = next is null ? target.OwnerIn(tree) : null;
            if (owner is null)
            {
                _store.Remove(moved);
                cores.Remove(moved);
                continue;
            }

            // Both owners and the unit are cleared before owner(moved) sets one of them, so a row
            // moved between a device and a node keeps no stale owner.
            moved.Device = null;
            moved.Node = null;
            moved.UnitId = 0;
            owner(moved);

            _store.Save(moved);
        }
    }

    /// <summary>
    /// Carries the cable among the cores wired as one, once.
    /// </summary>
    private void CarryCable(DbAsuCableLine from, DbAsuCableLine to)
    {
        if (HasCable(to) || !HasCable(from))
            return;

        to.CatalogTable              = from.CatalogTable;
        to.CatalogId                 = from.CatalogId;
        to.CatalogObject             = from.CatalogObject;
        // The flag is ORed, so the kept row stays excluded if either row was.
        to.ExcludedFromSpecification |= from.ExcludedFromSpecification;
        _store.Save(to);
    }

    private static bool HasCable(ICatalogReference row) =>
        row.CatalogObject is not null ||
            CatalogReferences.RefersToCatalog(row);
}
