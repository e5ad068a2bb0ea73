/*
 * Keeps one table's delegates for reading, remaking, saving and removing rows of TRow, plus the
 * row fields worked out once from TRow and the project table set. ReadInto loads the store's rows
 * into a ProjectRows under the key (TRow, DbId). Put then uses those held rows to bring one key to
 * a given RowImage. A null image removes the row, a missing row is remade, and an existing row is
 * changed and saved. The ProjectRows passed in is updated to match, so later calls see the result.
 */
using System;
using System.Collections.Immutable;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Data;

namespace Prisarix.ASU.Core.ProjectModel.Undo;

/// <summary>
/// A project table: its rows, and how they are read, restored, saved and removed.
/// </summary>
internal sealed class ProjectTable<TRow> : IProjectTable
    where TRow : class, IDbIdProvider
{
    private readonly Func<IAsuProjectStore, ImmutableArray<TRow>> _rows;
    private readonly Func<IRestorableAsuProjectStore, int, Action<TRow>, TRow> _restore;
    private readonly Action<IAsuProjectStore, TRow> _save;
    private readonly Func<IAsuProjectStore, TRow, bool> _remove;
    /// <summary>
    /// Collected in the constructor and reused by ImageOf, so every image of this table lists the
    /// same fields.
    /// </summary>
    private readonly ImmutableArray<RowField> _fields;
    
    /// <param name="rows">Reads the table's rows.</param>
    /// <param name="restore">Remakes a row under a key, set up by the given action.</param>
    /// <param name="save">Writes a row in place.</param>
    /// <param name="remove">Removes a row; false when it could not.</param>
    /// <param name="projectTables">
    /// The project tables, so the row's references to them are found.
    /// </param>
    public ProjectTable( Func<IAsuProjectStore, ImmutableArray<TRow>> rows, Func<IRestorableAsuProjectStore, int, Action<TRow>, TRow> restore, Action<IAsuProjectStore, TRow> save, Func<IAsuProjectStore, TRow, bool> remove, ConstantSet<Type> projectTables )
    {
        _ = Guard.ThrowIf.Argument.IsNull( rows, nameof( rows ) );
        _ = Guard.ThrowIf.Argument.IsNull( restore, nameof( restore ) );
        _ = Guard.ThrowIf.Argument.IsNull( save, nameof( save ) );
        _ = Guard.ThrowIf.Argument.IsNull( remove, nameof( remove ) );
        // ConstantSet is a struct, so a default instance is caught here through IsValid rather
        // than by a null check.
        _ = Guard.ThrowIf.Argument.IsStructNotInitialized( projectTables.IsValid, nameof( projectTables ) );
        _rows = rows;
        _restore = restore;
        _save = save;
        _remove = remove;
        _fields = RowFieldsCollector.Collect( typeof( TRow ), projectTables );
    }

    /// <inheritdoc />
    public Type Type => typeof( TRow );

    /// <inheritdoc />
    public ImmutableArray<TRow> RowsOf( IAsuProjectStore store )
    {
        _ = Guard.ThrowIf.Argument.IsNull( store, nameof( store ) );
        return _rows( store );
    }

    /// <inheritdoc />
    public ProjectRowKey KeyOf( TRow row )
    {
        _ = Guard.ThrowIf.Argument.IsNull( row, nameof( row ) );
        return new ProjectRowKey( typeof( TRow ), row.DbId );
    }

    /// <inheritdoc />
    public RowImage ImageOf( TRow row )
    {
        _ = Guard.ThrowIf.Argument.IsNull( row, nameof( row ) );
        return RowImage.Of( _fields, row );
    }

    /// <inheritdoc />
    public void ReadInto( IAsuProjectStore store, ProjectRows rows )
    {
        _ = Guard.ThrowIf.Argument.IsNull( store, nameof( store ) );
        _ = Guard.ThrowIf.Argument.IsNull( rows, nameof( rows ) );
        foreach ( TRow row in _rows( store ) )
        {
            // Hold replaces any row already under the key, so two rows with one DbId leave only
            // the later one held.
            rows.Hold( typeof( TRow ), row.DbId, row );
        }
    }

    /// <inheritdoc />
    public bool Put( IRestorableAsuProjectStore store, int id, RowImage? image, ProjectRows rows )
    {
        _ = Guard.ThrowIf.Argument.IsNull( store, nameof( store ) );
        _ = Guard.ThrowIf.Argument.IsNull( rows, nameof( rows ) );
        TRow? held = rows.Find( typeof( TRow ), id ) as TRow;
        if ( image == null )
        {
            // Nothing held under the id, or a refused removal, gives false; rows is left unchanged
            // in both cases.
            if ( held == null || !_remove( store, held ) )
            {
                return false;
            }

            rows.Drop( typeof( TRow ), id );
            return true;
        }

        // Checked before any write, so a failing image leaves both the store and rows untouched.
        if ( !image.CanApply( rows ) )
        {
            return false;
        }

        if ( held == null )
        {
            // The image is applied inside the restore callback, so the row is remade under the
            // same id already set up, then held for later Puts.
            rows.Hold( typeof( TRow ), id, _restore( store, id, restored => image.ApplyTo( restored, rows ) ) );
            return true;
        }

        image.ApplyTo( held, rows );
        _save( store, held );
        return true;
    }
}
