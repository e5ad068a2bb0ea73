using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.ASU.AddIn.Reconciliation;

/// <summary>
/// The columns of one page, established by its header line, and the way those columns are read below the line.
/// </summary>
internal sealed class IoTableHeader
{
    private IoTableHeader(int tagIndex, ImmutableArray<(IoColumn column, int index)> columns)
    {
        TagIndex = tagIndex;
        Columns = columns;
    }

    /// <summary>
    /// The index of a cell that names the TAG, in the page's own cells.
    /// </summary>
    public int TagIndex { get; }

    /// <summary>
    /// The columns, the TAG excluded, each with the index of its cell in the page's own cells – the first cell of a column wins.
    /// </summary>
    public ImmutableArray<(IoColumn column, int index)> Columns { get; }

    /// <summary>
    /// The header line of a page, or null when the line names no TAG or no other known column.
    /// </summary>
    /// <param name="cells">
    /// The page's cells, as flattened to text.
    /// </param>
    public static IoTableHeader? Of(ImmutableArray<string> cells)
    {
        int? tagIndex = null;
        var columns = new List<(IoColumn column, int index)>();

        // the signal type of the last named column, taken by the cells that name only a bare signal type
        IoColumn? continued = null;

        for (var index = 0; index < cells.Length; index++)
        {
            var header = cells[index];

            // Only the first TAG cell is the tag column; a later TAG cell is tried as an ordinary
            // column.
            if (tagIndex is null && IoColumn.IsTag(header))
            {
                tagIndex = index;

                continue;
            }

            var column = IoColumn.All.FirstOrDefault(known => known.IsNamed(header));
            if (column is not null)
            {
                // A column without a signal type of its side keeps the previous one, so later bare
                // cells still map to it.
                continued = column.SignalTypeOfItsSide ?? continued;
            }
            else if (IoColumn.IsBareSignalType(header))
            {
                // A bare signal type is read as the last column that carried one; before any such
                // column it is ignored.
                column = continued;
            }

            // A column met a second time is skipped, so its first cell is the one read.
            if (column is null || columns.Any(taken => ReferenceEquals(taken.column, column))) continue;

            columns.Add((column, index));
        }

        // Both a TAG and at least one other column are required, so a lone TAG cell is not a
        // header.
        return tagIndex is { } tag && columns.Count > 0 ? new IoTableHeader(tag, [.. columns]) : null;
    }

    /// <summary>
    /// The row below the header line, or null when the row names no TAG, repeats the header or fills none of the columns.
    /// </summary>
    public IoTableRow? RowOf(int line, ImmutableArray<string> cells)
    {
        // a blank TAG or the TAG's own heading is not a signal
        var tag = CellAt(cells, TagIndex).Trim();
        // A row repeating the header, for example on a printed page break, is dropped by its TAG
        // cell.
        if (tag.Length == 0 || IoColumn.IsTag(tag)) return null;

        var read = Columns
            .Select(column => new IoCell(column.column, CellAt(cells, column.index).Trim()))
            .Where(cell => cell.Value.Length > 0);

        // A row with a TAG but no filled column is dropped, so it is neither compared nor reported
        // as absent.
        return read.Any() ? new IoTableRow(line, tag, [.. read]) : null;
    }

    private static string CellAt(ImmutableArray<string> cells, int index) => index < cells.Length ? cells[index] : string.Empty;
}
