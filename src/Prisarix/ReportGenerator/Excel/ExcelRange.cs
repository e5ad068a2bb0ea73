using ClosedXML.Excel;
using System;
using System.Linq;

namespace Prisarix.ReportGenerator.Excel;

public sealed class ExcelRange : IRange
{
    private readonly IXLRange _range;

    public ExcelRange(IXLRange range)
    {
        Guard.ThrowIf.Argument.IsNull(range);

        _range = range;
    }

    public int ColumnsCount =>
        (_range.ColumnsUsed() ?? throw new Exception()).Count();

    public int RowsCount =>
        (_range.RowsUsed() ?? throw new Exception())
        .Count();

    public object[,] GetRangeData()
    {
        // Row i holds the i-th used row, and each cell sits at its 1-based worksheet column number
        // (sized one past the range's last column); index 0 stays null.
        object[,] dataArr = new object[RowsCount + 1, _range.RangeAddress.LastAddress.ColumnNumber + 1];

        IXLRangeRows? rows = _range.RowsUsed();
        Guard.ThrowIf.Variable.IsNull(rows);
        int rowNumber = 0;
        foreach (IXLRangeRow row in rows)
        {
            Guard.ThrowIf.Variable.IsNull(row);

            rowNumber++;
            IXLCells? cells = row.Cells();
            Guard.ThrowIf.Variable.IsNull(cells);
            foreach (IXLCell? cell in cells)
            {
                if (cell?.Address?.ColumnNumber is not int colNum)
                {
                    throw new Exception();
                }
                // Cells are placed by their absolute sheet column.
                dataArr[rowNumber, colNum] = cell.Value;
            }
        }

        return dataArr;
    }
}
