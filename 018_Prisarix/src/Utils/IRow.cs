using System.Collections.Generic;

namespace Prisarix.Utils
{
    /// <summary>
    /// One row of a table read from or written to a spreadsheet.
    /// </summary>
    public interface IRow
    {
        List<ICell> Cells { get; set; }

        /// <summary>
        /// The values of the cells, in column order.
        /// </summary>
        List<string?> Columns { get; }

        /// <summary>
        /// The value of the cell in the column; an empty string when the index is outside the row.
        /// </summary>
        string? GetValueForColumn(int columnIndex);
    }
}
