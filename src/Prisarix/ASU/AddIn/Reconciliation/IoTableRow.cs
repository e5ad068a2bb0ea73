using System.Collections.Immutable;

namespace Prisarix.ASU.AddIn.Reconciliation;

/// <summary>
/// A row of the IO table: a signal's <b>TAG</b> and the readings of the columns that it fills, in the table's order.
/// </summary>
public sealed class IoTableRow
{
    /// <summary>
    /// The line is stored as given; IoTable passes one-based page lines.
    /// </summary>
    public IoTableRow(int line, string tag, ImmutableArray<IoCell> cells)
    {
        Guard.ThrowIf.Argument.IsNull(tag, nameof(tag));

        Line = line;
        Tag = tag;
        Cells = cells;
    }

    /// <summary>
    /// The table's own line number, used to point at a row that none of the project's signals corresponds to.
    /// </summary>
    public int Line { get; }

    /// <summary>
    /// The signal's TAG as written in the table – the folding happens where it is compared.
    /// </summary>
    public string Tag { get; }

    /// <summary>
    /// The columns that the row fills, apart from the TAG.
    /// </summary>
    public ImmutableArray<IoCell> Cells { get; }
}
