/*
 * GridPick passes the grid's selection to a callback, but not while Show itself sets the rows and
 * the selected item. A flag that is held for the length of Show keeps the grid's own
 * SelectionChanged events from being passed on. Exceptions from the callback are logged by
 * GuardedAction instead of reaching the grid. GridRows wraps a list so it can serve both as the
 * grid's table and as a read-only list.
 */
using System;
using System.Collections.Generic;
using Prisarix.Studio.Utils;
using Prisarix.Studio.WPF.DataGridObjects;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>Передаёт выбор строки в сетке дальше, не отзываясь на выбор, выставленный самим показом.</summary>
internal sealed class GridPick
{
    private readonly DataGridObjects _grid;
    private readonly Action<object?> _pick;
    /// <summary>
    /// True only inside Show, and reset in finally even when setting the table or the selection
    /// throws.
    /// </summary>
    private bool _showing;

    public GridPick(DataGridObjects grid, Action<object?> pick)
    {
        Guard.ThrowIf.Argument.IsNull(grid, nameof(grid));
        Guard.ThrowIf.Argument.IsNull(pick, nameof(pick));

        _grid = grid;
        _pick = pick;
        grid.SelectionChanged += OnSelectionChanged;
    }

    /// <summary>Показывает строки и выделяет в них указанную; <see langword="null"/> снимает выделение.</summary>
    public void Show(ICiTable rows, object? picked)
    {
        Guard.ThrowIf.Argument.IsNull(rows, nameof(rows));

        _showing = true;
        try
        {
            _grid.CiTable = rows;
            // Returning early here still runs the finally block, which clears the flag.
            if (_grid.SelectedItem == picked) return;
            if (picked is not null) _grid.SelectedItem = picked;
            else _grid.ClearSelection();
        }
        finally { _showing = false; }
    }

    private void OnSelectionChanged(object? _, EventArgs __)
    {
        // The selection is read when the event fires, not taken from the event arguments.
        if (!_showing) GuardedAction.Run(() => _pick(_grid.SelectedItem));
    }
}

/// <summary>Таблица для сетки поверх списка строк.</summary>
public sealed class GridRows<TRow> : ICiTable, IReadOnlyList<TRow>
{
    private readonly List<TRow> _rows;

    public GridRows(List<TRow> rows)
    {
        Guard.ThrowIf.Argument.IsNull(rows, nameof(rows));

        // The list is kept as given, so later changes to it show through List, Count and the
        // indexer.
        _rows = rows;
    }

    public System.Collections.IList List => _rows;

    public Type ItemType => typeof(TRow);

    public int Count => _rows.Count;

    public TRow this[int index] => _rows[index];

    public IEnumerator<TRow> GetEnumerator() => _rows.GetEnumerator();

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
}
