/*
 * Holds one sheet's name, table data, optional merge kit and header flag for ExcelGenerator,
 * checked and fixed at construction.
 */
using Prisarix.Studio;
using Prisarix.Utils.Excel;

namespace Prisarix.ReportGenerator.Excel
{
    public sealed class ExcelSheet
    {
        public string SheetName { get; }
        public AcadTableData TableData { get; }
        public CellsKit CellsKit { get; }
        public bool PrintHeader { get; }

        public ExcelSheet(string sheetName, AcadTableData tableData, CellsKit cellsKit, bool printHeader)
        {
            Guard.ThrowIf.Argument.IsNull(tableData, nameof(tableData));
            Guard.ThrowIf.Argument.IsNull(sheetName, nameof(sheetName));
            // Names longer than 25 characters are cut to their first 25; a null name has already
            // thrown above.
            SheetName = sheetName.Length > 25 ? sheetName.Substring(0, 25) : sheetName;
            TableData = tableData;
            // CellsKit may be null, which ExcelGenerator treats as no merges.
            CellsKit = cellsKit;
            PrintHeader = printHeader;
        }
    }
}
