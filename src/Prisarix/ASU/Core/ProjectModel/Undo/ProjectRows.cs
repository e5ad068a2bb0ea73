using System;
using System.Collections.Generic;
using Prisarix.ASU.Core.ProjectModel.Store;

namespace Prisarix.ASU.Core.ProjectModel.Undo;

/// <summary>
/// The rows of the project tables, held under their table and key.
/// </summary>
internal sealed class ProjectRows
{
    /// <summary>
    /// The key is the table type together with the row id, so two tables can share an id without
    /// clashing.
    /// </summary>
    private readonly Dictionary<ProjectRowKey, object> _rows = new();

    public ProjectRows()
    {
    }

    /// <summary>
    /// The rows of every project table.
    /// </summary>
    public static ProjectRows Of( IAsuProjectStore store )
    {
        _ = Guard.ThrowIf.Argument.IsNull( store, nameof( store ) );
        ProjectRows rows = new();
        // Every table adds its rows under its own type, so a single ProjectRows holds the whole
        // project.
        foreach ( IProjectTable table in ProjectTables.All )
        {
            table.ReadInto( store, rows );
        }

        return rows;
    }

    /// <summary>
    /// The row under a key, or null.
    /// </summary>
    public object? Find( Type table, int id )
    {
        _ = Guard.ThrowIf.Argument.IsNull( table, nameof( table ) );
        // A null result stands for both a key that was never held and one that has been dropped.
        return _rows.TryGetValue( new ProjectRowKey( table, id ), out object? value ) ? value : null;
    }

    /// <summary>
    /// Holds a row under a key, in place of any held before.
    /// </summary>
    public void Hold( Type table, int id, object row )
    {
        _ = Guard.ThrowIf.Argument.IsNull( table, nameof( table ) );
        _ = Guard.ThrowIf.Argument.IsNull( row, nameof( row ) );
        _rows[new ProjectRowKey( table, id )] = row;
    }

    /// <summary>
    /// Stops holding a key.
    /// </summary>
    public void Drop( Type table, int id )
    {
        _ = Guard.ThrowIf.Argument.IsNull( table, nameof( table ) );
        // Dropping a key that is not held does nothing.
        _ = _rows.Remove( new ProjectRowKey( table, id ) );
    }
}
