/*
 * Reads every row of the store once into a snapshot keyed by table type and id. It also builds two
 * maps grouped by parent: one lists the rows that follow each parent, the other the rows that
 * detach from each holder. Keys queued in _removed seed Going, a breadth-first walk that gathers
 * every row reached through followers. InRemovalOrder then lists each follower before the row it
 * hangs on. Remove over a sequence returns the same instance, so calls chain onto Of.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Data;

namespace Prisarix.ASU.Core.ProjectModel.Store;

public sealed partial class ProjectCascade
{
    private readonly IProjectStore                                         _store;
    /// <summary>
    /// Every row in the snapshot, paired with its table. If two rows give the same key, TryAdd
    /// keeps the first one read.
    /// </summary>
    private readonly ConstantDictionary<ProjectRowKey, HeldRow>            _rows;
    /// <summary>
    /// Maps a parent key to its distinct follower keys. A key with no followers has no entry at
    /// all.
    /// </summary>
    private readonly ConstantDictionary<ProjectRowKey, ImmutableArray<ProjectRowKey>> _followers;
    /// <summary>
    /// Maps a holder key to the distinct keys of the rows that detach from it, grouped the same way
    /// as the followers.
    /// </summary>
    private readonly ConstantDictionary<ProjectRowKey, ImmutableArray<ProjectRowKey>> _holders;
    /// <summary>
    /// Keys asked for removal so far. Going starts its walk from these, in this order.
    /// </summary>
    private readonly List<ProjectRowKey>                                   _removed = new();

    private ProjectCascade( IProjectStore store, ConstantDictionary<ProjectRowKey, HeldRow> rows, ConstantDictionary<ProjectRowKey, ImmutableArray<ProjectRowKey>> followers, ConstantDictionary<ProjectRowKey, ImmutableArray<ProjectRowKey>> holders )
    {
        _store     = store;
        _rows      = rows;
        _followers = followers;
        _holders   = holders;
    }

    public static ProjectCascade Of( IProjectStore store )
    {
        Guard.ThrowIf.Argument.IsNull( store, nameof( store ) );

        var rows      = ConstantDictionary.CreateBuilder<ProjectRowKey, HeldRow>();
        var followers = new List<(ProjectRowKey Parent, ProjectRowKey Follower)>();
        var holders   = new List<(ProjectRowKey Holder, ProjectRowKey Owner)>();

        foreach (var table in store.Schema.Tables)
        {
            foreach (var row in table.RowsOf( store ))
            {
                var key = table.KeyOf( row );
                // A duplicate key is ignored here rather than thrown, so the first row read for
                // that key stays.
                rows.TryAdd( key, new HeldRow( table, row ) );

                // One link is recorded per parent, so a row with two parents follows both of them.
                foreach (var parent in table.ParentsOf( row ))
                    followers.Add( (parent, key) );

                foreach (var holder in table.DetachesFrom( row ))
                    holders.Add( (holder, key) );
            }
        }

        return new ProjectCascade( store, rows.MoveToConstant(), ByParent( followers ), ByParent( holders ) );
    }

    /// <summary>
    /// Throws on a null sequence and hands each row to the single-row Remove. It returns this so
    /// that Of(store).Remove(rows) can go straight on to the next call.
    /// </summary>
    public ProjectCascade Remove<TRow>( IEnumerable<TRow> rows ) where TRow : class, IDbIdProvider
    {
        Guard.ThrowIf.Argument.IsNull( rows, nameof( rows ) );

        foreach (var row in rows)
            Remove( row );

        return this;
    }

    /// <summary>
    /// Breadth-first over followers, starting from _removed. The seen set lets each key in once, so
    /// duplicates and cycles end the walk. Example: _removed [A], where A has followers [B, C] and
    /// B has [C], gives [A, B, C].
    /// </summary>
    private List<ProjectRowKey> Going()
    {
        var leaving = new List<ProjectRowKey>();
        var seen    = new HashSet<ProjectRowKey>();
        var queue   = new Queue<ProjectRowKey>( _removed );

        while (queue.Count > 0)
        {
            var key = queue.Dequeue();
            if (!seen.Add( key ))
                continue;

            leaving.Add( key );

            foreach (var follower in FollowersOf( key ))
                queue.Enqueue( follower );
        }

        return leaving;
    }

    /// <summary>
    /// Depth-first so that followers, of any table, are listed before their parent, removing
    /// children before the rows they hang on.
    /// </summary>
    private List<ProjectRowKey> InRemovalOrder( List<ProjectRowKey> leaving )
    {
        // Post-order walk: each key is added only after all of its followers, recursively.
        // Example: A→B→C gives [C, B, A].
        var ordered = new List<ProjectRowKey>( leaving.Count );
        var visited = new HashSet<ProjectRowKey>();

        void Visit( ProjectRowKey key )
        {
            // Stops a cycle from looping and skips keys already placed by an earlier Visit.
            if (!visited.Add( key ))
                return;

            foreach (var follower in FollowersOf( key ))
            {
                // Followers of every table go before the row they hang on (a cabinet before its
                // element), so the history, which undoes a removal in reverse, remakes the parent first.
                Visit( follower );
            }

            ordered.Add( key );
        }

        // Keys in leaving that were already reached as followers are skipped, so every key appears
        // once.
        foreach (var key in leaving)
            Visit( key );

        return ordered;
    }

    /// <summary>
    /// Groups the links by their first item and drops repeated followers. Example: (P,X), (P,Y),
    /// (P,X) gives P → [X, Y].
    /// </summary>
    private static ConstantDictionary<ProjectRowKey, ImmutableArray<ProjectRowKey>> ByParent( List<(ProjectRowKey Parent, ProjectRowKey Follower)> links )
    {
        var builder = ConstantDictionary.CreateBuilder<ProjectRowKey, ImmutableArray<ProjectRowKey>>();

        foreach (var group in links.GroupBy( link => link.Parent ))
            builder.TryAdd( group.Key, group.Select( link => link.Follower ).Distinct().ToImmutableArray() );

        return builder.MoveToConstant();
    }

    /// <summary>
    /// Keeps the table beside the raw row, so later steps can still call the table's methods on it.
    /// </summary>
    private readonly record struct HeldRow( IProjectTable Table, object Row );
}
