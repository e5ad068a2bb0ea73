/*
 * Wraps a ClosedXML range for reading. It counts the range's used rows and columns and copies the
 * used cells' values into a 2D array, indexed by used-row order and sheet column number.
 */
using System;
using System.Linq;
using ClosedXML.Excel;

namespace Prisarix.ReportGenerator.Excel
{
    public sealed class ClosedXmlRange : IRange
    {
        public ClosedXmlRange(IXLRange range)
        {
            Guard.ThrowIf.Argument.IsNull(range, nameof(range));
            _range = range;
        }

        /// <summary>
        /// Counts only used columns, so blank columns inside the range are left out of the count.
        /// </summary>
        public int ColumnsCount => (_range.ColumnsUsed() ?? throw new Exception()).Count();

        public int RowsCount => (_range.RowsUsed() ?? throw new Exception()).Count();

        /// <summary>
        /// Row i of the array holds the i-th used row and each cell sits at the sheet's own column
        /// number, so index 0 stays empty.
        /// </summary>
        public object[,] GetRangeData()
        {
            // The array width comes from the range's last sheet column number, not from
            // ColumnsCount. Used rows are numbered one after another, so sheet rows 2 and 5 would
            // land in array rows 1 and 2.
            var data = new object[RowsCount + 1, _range.RangeAddress.LastAddress.ColumnNumber + 1];

            var rows = _range.RowsUsed();
            Guard.ThrowIf.Variable.IsNull(rows, nameof(rows));

            var currentIndex = 0;
            foreach (IXLRangeRow row in rows!)
            {
                Guard.ThrowIf.Variable.IsNull(row, nameof(row));

                currentIndex++;

                var cells = row.Cells();
                Guard.ThrowIf.Variable.IsNull(cells, nameof(cells));

                foreach (IXLCell cell in cells!)
                {
                    var cellIndex = cell?.Address?.ColumnNumber ?? throw new Exception();
                    data[currentIndex, cellIndex] = cell!.Value;
                }
            }

            return data;
        }

        private readonly IXLRange _range;
    }
}
