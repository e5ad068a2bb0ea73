using System.Collections.Immutable;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.Commands;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// The search of the tree pane - the text, the count of items found and walking over them. <para><see cref="FoundCount"/> and the <see cref="Counter"/> change as the tree is shown, as well - open a project with the search left from the previous one, and the counter has to count the rows again.</para>
/// </summary>
public sealed class TreeSearch : INotifyPropertyChanged
{
    /// <param name="window">The window the search leads to the found item in - its tree builds and the selection belongs to it.</param>
    internal TreeSearch (EditorWindowModel window)
    {
        Guard.ThrowIf.Argument.IsNull(window);

        _window              =  window;
        NextCommand          = new RelayCommand(_ => Next(),     _ => FoundCount > 0);
        PreviousCommand      = new RelayCommand(_ => Previous(), _ => FoundCount > 0);
        ClearCommand         = new RelayCommand(_ => Query = String.Empty);

        _window.PropertyChanged += (_, e) =>
        {
            // The counter reads the selection, so any change of selection makes it stale even when
            // the matches stay the same.
            if (e.PropertyName == nameof(EditorWindowModel.SelectedItems))
                Raise(nameof(Counter));
        };
    }

    public event PropertyChangedEventHandler PropertyChanged;
    public String Query
    {
        get => _query;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);

            if (_query == value)
                return;

            _query = value;

            // Find must run before the check below, because that check reads the new matches.
            Find();
            
            // After a new query, if the selected row is not among the matches, the selection moves
            // to the next match. With no selection the place is -1, so this means the first match.
            if (!_found.Contains(PlaceOfPick()))
                Next();

            Raise(nameof(Query), nameof(FoundCount), nameof(Counter));
        }
    }

    /// <returns><see cref="String.Empty"/> when no search is on, a not-found note when a search has not found anything, <c>j</c> out of <c>n</c> when the selected row is a found one and the count found otherwise.</returns>
    public String Counter
    {
        get
        {
            if (Searched.Length == 0)
                return String.Empty;

            if (_found.IsEmpty)
                return EditorShellLocalizationDictionary.НеНайдено.GetLocalizedString();

            // IndexOf returns -1 when the selected row is not a match, so shown is 0 then and the
            // plain count is shown.
            var shown = _found.IndexOf(PlaceOfPick()) + 1;

            return shown > 0 ?
                String.Format(EditorShellLocalizationDictionary.НомерИз_0_1.GetLocalizedString(), shown, _found.Length) :
                String.Format(EditorShellLocalizationDictionary.Найдено_0.GetLocalizedString(), _found.Length);
        }
    }

    public Int32 FoundCount  => _found.Length;

    public ICommand NextCommand     { get; }
    public ICommand PreviousCommand { get; }
    public ICommand ClearCommand    { get; }

    /// <summary>Selects the found row after the selected one, the first found row after the last.</summary>
    public void Next ()
    {
        if (!_found.IsEmpty)
            Pick(FoundAfter(PlaceOfPick()));
    }

    public void Previous ()
    {
        if (!_found.IsEmpty)
            Pick(FoundBefore(PlaceOfPick()));
    }

    /// <summary>
    /// Имеет смысл вызывать после того как дерево построено по новой.
    /// </summary>
    internal void Show (ImmutableArray <IItem> roots)
    {
        // Rows are flattened depth-first with each parent before its children, so places follow
        // the order the tree shows them in.
        _rows = roots.SelectMany(RowsFrom).ToImmutableArray();

        Find();
        Raise(nameof(FoundCount), nameof(Counter));
    }

    /// <summary>The query tidied for the search.</summary>
    private String Searched => _query.Trim();

    private void Find ()
    {
        var searched = Searched;

        // A blank or whitespace-only query finds nothing, rather than matching every row.
        _found = searched.Length == 0 ?
                     ImmutableArray <Int32>.Empty :
                     Enumerable.Range(0, _rows.Length).Where(place => _rows [place].Text?.IndexOf(searched, StringComparison.OrdinalIgnoreCase) >= 0).ToImmutableArray();
    }

    /// <summary>The first found place after <paramref name = "place"/>, or the first found one when none is after it.</summary>
    private Int32 FoundAfter (Int32 place)
    {
        // This searches for place+1 so the current match is skipped. For example, with matches
        // [2,5,9] and place 5 it gets 9; with place 9 it wraps to 2.
        var point = _found.BinarySearch(place + 1);
        var after = point >= 0 ? point : ~point;

        return _found [after < _found.Length ? after : 0];
    }

    private Int32 FoundBefore (Int32 place)
    {
        // For example, with matches [2,5,9], place 5 gives 2 and place 2 wraps to 9. A place of -1
        // also gives the last match.
        var point  = _found.BinarySearch(place - 1);
        var before = point >= 0 ? point : ~point - 1;

        return _found [before >= 0 ? before : _found.Length - 1];
    }

    private void Pick (Int32 place) => _window.Select(_rows [place]);

    /// <summary>
    /// Only the first selected row counts. A selected row that is not in the flattened rows gives
    /// -1.
    /// </summary>
    private Int32 PlaceOfPick ()
        => _window.SelectedItems.IsEmpty ? -1 : _rows.IndexOf(_window.SelectedItems [0]);

    private static IEnumerable <IItem> RowsFrom (IItem row)
    {
        if (row is not IItemComposite composite)
            return new [] { row };

        return composite.Children.SelectMany(RowsFrom).Prepend(row);
    }

    private void Raise (params String [] propertyNames)
    {
        foreach (var propertyName in propertyNames)
            PropertyChanged?.Invoke(this, new(propertyName));
    }

    private          String                _query    = String.Empty;
    private readonly EditorWindowModel     _window;
    private          ImmutableArray <IItem>  _rows    = ImmutableArray <IItem>.Empty;
    private          ImmutableArray <Int32>  _found   = ImmutableArray <Int32>.Empty;
}
