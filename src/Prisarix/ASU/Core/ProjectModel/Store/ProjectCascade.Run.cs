using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Data;

namespace Prisarix.ASU.Core.ProjectModel.Store;

public sealed partial class ProjectCascade
{
    /// <summary>
    /// Asks for <paramref name="row"/> to be removed with the rows that follow it.
    /// </summary>
    public ProjectCascade Remove<TRow>( TRow row ) where TRow : class, IDbIdProvider
    {
        Guard.ThrowIf.Argument.IsNull( row, nameof( row ) );

        // The key is the one the row's table gave it when the cascade was built; a row of a table
        // the snapshot does not hold keeps its own type, and Run then reports it as not removed.
        var key = _rows.Keys.FirstOrDefault( held => held.Id == row.DbId && held.Table == row.GetType() );
        if (key == default)
            key = _rows.Keys.FirstOrDefault( held => held.Id == row.DbId && held.Table.IsInstanceOfType( row ) );
        _removed.Add( key == default ? new ProjectRowKey( row.GetType(), row.DbId ) : key );

        return this;
    }

    /// <summary>
    /// Removes the rows asked for with all their followers: rows that only point at a leaving row are detached
    /// from it first, then the rows go, followers of a table before their parent.
    /// </summary>
    /// <returns>True when every leaving row was removed.</returns>
    public bool Run()
    {
        var leaving = Going();
        var going   = new HashSet<ProjectRowKey>( leaving );

        foreach (var key in leaving)
        {
            if (!_holders.TryGetValue( key, out var holders ))
                continue;

            // A holder that leaves too is removed, not detached.
            foreach (var holder in holders.Where( holder => !going.Contains( holder ) ))
            {
                if (_rows.TryGetValue( holder, out var held ))
                    held.Table.Detach( _store, held.Row, key );
            }
        }

        var removed = true;
        foreach (var key in InRemovalOrder( leaving ))
        {
            // A row the snapshot does not know cannot be removed, so the cascade reports a failure.
            removed &= _rows.TryGetValue( key, out var held ) && held.Table.Remove( _store, held.Row );
        }

        return removed;
    }

    /// <summary>
    /// The rows that must go when the row <paramref name="key"/> goes.
    /// </summary>
    private ImmutableArray<ProjectRowKey> FollowersOf( ProjectRowKey key )
        => _followers.TryGetValue( key, out var followers ) ? followers : ImmutableArray<ProjectRowKey>.Empty;
}
