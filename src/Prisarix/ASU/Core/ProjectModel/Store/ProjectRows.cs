/*
 * Keeps a changeable map from table type and id to the row object. Of fills it from every table of
 * the store, Hold adds or replaces a row, Drop removes one, and Find returns null for an absent
 * key.
 */
using System;
using System.Collections.Generic;

namespace Prisarix.ASU.Core.ProjectModel.Store;

public sealed class ProjectRows
{
    public static ProjectRows Of( IProjectStore store )
    {
        Guard.ThrowIf.Argument.IsNull( store, nameof( store ) );

        var rows = new ProjectRows();

        foreach (var table in store.Schema.Tables)
        {
            foreach (var row in table.RowsOf( store ))
            {
                var key = table.KeyOf( row );
                // Hold overwrites, so when two rows share a key the last one read wins.
                rows.Hold( key.Table, key.Id, row );
            }
        }

        return rows;
    }

    public object? Find( Type table, int id )
    {
        Guard.ThrowIf.Argument.IsNull( table, nameof( table ) );
        // A missing key gives null rather than throwing.
        return _rows.TryGetValue( new ProjectRowKey( table, id ), out var row ) ? row : null;
    }

    public void Hold( Type table, int id, object row )
    {
        Guard.ThrowIf.Argument.IsNull( table, nameof( table ) );
        Guard.ThrowIf.Argument.IsNull( row, nameof( row ) );

        // The indexer adds a new key or replaces the row already held under it.
        _rows[new ProjectRowKey( table, id )] = row;
    }

    public void Drop( Type table, int id )
    {
        Guard.ThrowIf.Argument.IsNull( table, nameof( table ) );
        // Dropping a key that is not held changes nothing.
        _rows.Remove( new ProjectRowKey( table, id ) );
    }

    private readonly Dictionary<ProjectRowKey, object> _rows = new();
}
