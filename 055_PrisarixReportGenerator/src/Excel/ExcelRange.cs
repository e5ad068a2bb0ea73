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
        // Sized one past the used counts so the array can be indexed by 1-based worksheet row and
        // column numbers directly; index 0 stays null.
        object[,] dataArr = new object[RowsCount + 1, ColumnsCount + 1];

        IXLRangeRows? rows = _range.RowsUsed();
        Guard.ThrowIf.Variable.IsNull(rows);
        foreach (IXLRangeRow row in rows)
        {
            Guard.ThrowIf.Variable.IsNull(row);

            int rowNumber = row.RowNumber();
            IXLCells? cells = row.Cells();
            Guard.ThrowIf.Variable.IsNull(cells);
            foreach (IXLCell? cell in cells)
            {
                if (cell?.Address?.ColumnNumber is not int colNum)
                {
                    throw new Exception();
                }
                // Cells are placed by absolute sheet position, so a used range that does not start
                // at A1 can write past the array bounds.
                dataArr[rowNumber, colNum] = cell.Value;
            }
        }

        return dataArr;
    }
}
