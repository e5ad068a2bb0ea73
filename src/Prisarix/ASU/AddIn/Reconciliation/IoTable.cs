using System;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.ASU.AddIn.Reconciliation;

/// <summary>
/// An IO table read from pages of text cells: the first page whose header line names a TAG column is the table, and the rows below the header line are
/// read by its columns.
/// </summary>
public sealed class IoTable
{
    /// <summary>
    /// How far down a page the header line is searched.
    /// </summary>
    private const int HeaderSearchDepth = 30;

    private IoTable(string fileName, ImmutableArray<IoTableRow> rows)
    {
        FileName = fileName;
        Rows = rows;
    }

    /// <summary>
    /// The table's file name – it is only repeated in the messages about the table.
    /// </summary>
    public string FileName { get; }

    /// <summary>
    /// The rows below the header line that name a TAG, in the page's order and with their lines' numbers.
    /// </summary>
    public ImmutableArray<IoTableRow> Rows { get; }

    /// <summary>
    /// Searches the pages for a header line and reads the rows below it. The first page carrying one is the table.
    /// </summary>
    /// <param name="fileName">
    /// The file's name – a caption for the messages.
    /// </param>
    /// <param name="sheets">
    /// The flattened pages, the first row first.
    /// </param>
    /// <returns>
    /// Null when no page has a header line within the search depth.
    /// </returns>
    public static IoTable? Find(string fileName, ImmutableArray<ImmutableArray<ImmutableArray<string>>> sheets)
    {
        Guard.ThrowIf.Argument.IsNull(fileName, nameof(fileName));

        foreach (var sheet in sheets)
        {
            // Only the first thirty lines of each page are tried as a header; a page whose header
            // sits lower is skipped.
            for (var line = 0; line < sheet.Length && line < HeaderSearchDepth; line++)
            {
                var header = IoTableHeader.Of(sheet[line]);
                if (header is null) continue;

                // Rows start right below the header line; a two-line heading moves the start one
                // line further down.
                var first = line + 1;

                // a heading may span two lines: the line below is read together with it when that yields more columns
                if (first < sheet.Length)
                {
                    var wider = IoTableHeader.Of(Joined(sheet[line], sheet[first]));
                    // Strictly more columns are needed, so a data row that happens to read as a
                    // header of the same width is not swallowed.
                    if (wider is not null && wider.Columns.Length > header.Columns.Length)
                    {
                        header = wider;
                        first++;
                    }
                }

                // Line numbers are one-based page lines: with the header on index 2 and no second
                // line, the first row is index 3, reported as line 4.
                var rows = sheet.Skip(first)
                    .Select((cells, below) => header.RowOf(first + below + 1, cells))
                    .OfType<IoTableRow>();

                // Only the first header found is used; later pages are never read once one is
                // found.
                return new IoTable(fileName, [.. rows]);
            }
        }

        return null;
    }

    /// <summary>
    /// Joins a header line with the line below it: a blank cell of the lower line takes the text of the upper line's cell.
    /// </summary>
    private static ImmutableArray<string> Joined(ImmutableArray<string> upper, ImmutableArray<string> lower)
    {
        // The joined line is as long as the longer of the two, so cells past the lower line's end
        // come from the upper one.
        var cells = ImmutableArray.CreateBuilder<string>(Math.Max(upper.Length, lower.Length));

        for (var index = 0; index < cells.Capacity; index++)
        {
            var below = index < lower.Length ? lower[index] : string.Empty;
            // A blank lower cell inherits the upper text; past the upper line's end the lower cell
            // is kept even when blank.
            cells.Add(below.Trim().Length > 0 || index >= upper.Length ? below : upper[index]);
        }

        return cells.MoveToImmutable();
    }
}
