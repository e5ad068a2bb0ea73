using System.Collections.Immutable;
using System;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// Where the current selection stands in dotted terms - the ancestors above it and its own number.
/// </summary>
public sealed class SelectionPath
{
    private SelectionPath (ImmutableArray <IItem> above, String current, String fullNumber)
    {
        Above      = above;
        Current    = current;
        FullNumber = fullNumber;
    }

    /// <summary>Всё выше выделенного: родители выделенной строки, а при выделении нескольких строк - общие корни вкладки.</summary>
    public ImmutableArray <IItem> Above { get; }

    /// <summary>Само выделенное: имя, а при выделении нескольких строк - их количество.</summary>
    public String Current { get; }

    /// <summary>Номер выделенного из нумерации вкладки: 1.2.2(1), с родителями выше.</summary>
    public String FullNumber { get; }

    /// <summary>
    /// Номер выделенного: при одной строке - её номер, при нескольких - количество, а при пустом выделении
    /// пустой. Над корнями вкладки, которые не относятся ни к какому выделению.
    /// </summary>
    public static SelectionPath Of (ImmutableArray <IItem> rows, Func <IItem, String> numberOf, ImmutableArray <IItem> aboveRoot)
    {
        // Only numberOf is checked; rows and aboveRoot are used as given.
        Guard.ThrowIf.Argument.IsNull(numberOf);

        if (rows.IsEmpty)
            return None;

        // The ancestors are taken from the first row only; with several rows selected, the path
        // above follows that row. The tab's roots go first, then the row's parents from the top
        // down.
        var above = aboveRoot.AddRange(RowsAbove(rows [0]));

        // Several rows give a count in place of a name and no number, because no single row's
        // number stands for them all.
        if (rows.Length > 1)
            return new(above, String.Format(EditorShellLocalizationDictionary.Выбрано.GetLocalizedString(), rows.Length), String.Empty);

        var row = rows [0];

        return new(above, row.Text, numberOf(row));
    }

    /// <summary>Номер из пустого выделения или без выделения: ничей номер.</summary>
    public static readonly SelectionPath None = new(ImmutableArray <IItem>.Empty, String.Empty, String.Empty);

    private static ImmutableArray <IItem> RowsAbove (IItem row)
    {
        var aboveRows = ImmutableArray.CreateBuilder <IItem>();

        for (var above = row.Parent; above is not null; above = above.Parent)
            aboveRows.Add(above);

        // The walk goes from the row up to the top, so it is reversed to read from the outermost
        // ancestor down to the direct parent.
        aboveRows.Reverse();

        return aboveRows.ToImmutable();
    }
}
