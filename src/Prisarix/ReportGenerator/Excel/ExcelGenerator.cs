/*
 * Writes table data into Excel sheets through an IExcelSession, and reads the first non-trivial
 * sheet of a workbook back into rows. For writing, GenerateDocument walks the ExcelSheet list and
 * stores each sheet's table data and merge kit in fields that GenerateRows and DoColSpanAndRowSpan
 * then read, so those fields must be set for a sheet before its rows are written. Each sheet is
 * created, named, given its table, merged, filled row by row, then given pictures and borders. For
 * reading, Read pulls header names and data out of the session's worksheet range, converts them to
 * Row objects and always quits the session.
 */
using System.Collections.Generic;
using Prisarix.Platform.Localization;
using Prisarix.ReportGenerator.Localization;
using Prisarix.Studio;
using Prisarix.Studio.Forms;
using Prisarix.Utils;
using Prisarix.Utils.Excel;
using Row = Prisarix.Utils.Row;
using Cell = Prisarix.Utils.Cell;

namespace Prisarix.ReportGenerator.Excel
{   
    internal sealed class ExcelGenerator 
    {
    #region fields

        /// <summary>
        /// Values longer than this many characters are left out of the row array and written
        /// separately through FillLongStrValues.
        /// </summary>
        private const int C_LongStringLength = 900;

        /// <summary>
        /// Empty by default, so a generator built with the single-argument constructor writes no
        /// sheets and only finishes the session.
        /// </summary>
        private readonly IReadOnlyList<ExcelSheet> _dataSheets = new List<ExcelSheet>();
        private AcadTableData _tableData;
        private CellsKit _cellsKit;
        private readonly IExcelSession _excelSession;

    #endregion

        public ExcelGenerator(IExcelSession excelSession)
        {
            Guard.ThrowIf.Argument.IsNull(excelSession, nameof(excelSession));
            _excelSession = excelSession;
        }

        public ExcelGenerator(IExcelSession excelSession, IReadOnlyList<ExcelSheet> sheets)
        {
            Guard.ThrowIf.Argument.IsNull(excelSession, nameof(excelSession));
            Guard.ThrowIf.Argument.IsNull(sheets, nameof(sheets));
            _excelSession = excelSession;
            _dataSheets = sheets;
        }

    #region work with document

        public void GenerateDocument()
        {
            try
            {
                var addedSheets = new HashSet<string>();
                int n = 1;
                foreach (var dataSheet in _dataSheets)
                {
                    _tableData = dataSheet.TableData;
                    _cellsKit = dataSheet.CellsKit;

                    // The first sheet uses the workbook's existing sheet; every later one adds a
                    // new sheet.
                    if (n > 1)
                        _excelSession.AddSheet();
                    else
                        _excelSession.SetFirstSheet();

                    // A name already applied to an earlier sheet is not applied again, and an
                    // empty name is never applied.
                    if (!string.IsNullOrEmpty(dataSheet.SheetName) && !addedSheets.Contains(dataSheet.SheetName))
                    {
                        _excelSession.SetCurrentWorksheetName(dataSheet.SheetName);
                        addedSheets.Add(dataSheet.SheetName);
                    }

                    _excelSession.MakeTable(dataSheet.TableData);
                    GenerateRows(dataSheet.PrintHeader);
                    n++;

                }
            }
            finally
            {
                // Runs even when a sheet fails, so the session is finished before the exception
                // reaches the caller.
                _excelSession.FinishGenerate();
            }
        }

        public List<IRow> Read()
        {
            AcadTableData tableData;
            try
            {
                // Any exception while reading yields an empty list instead of propagating, and the
                // finally block still quits the session.
                tableData = ReadDataFromWorkBook();
            }
            catch
            {
                return new List<IRow>();
            }
            finally
            {
                _excelSession.Quit();
            }

            return ConvertToRowList(tableData);
        }

    #endregion

    #region private methods

        /// <summary> 
        /// Write data into cells
        /// </summary>
        private void GenerateRows(bool printHeader)
        {
            // Merges are applied before any values are written to the sheet.
            if (_cellsKit != null)
            {
                if (_cellsKit.CellsToMerge.Count != 0)
                    DoColSpanAndRowSpan();
            }

            try
            {
                // Sheet rows are counted from 1; when printHeader is set, data starts at row 2
                // instead of row 1.
                int offset = 1;
                if (printHeader) 
                    offset++;

                var longStrCells = new SortedDictionary<int, string>();
                Guard.ThrowIf.Variable.IsNull(_tableData, nameof(_tableData));
                // The progress bar counts one step per cell: 10 lines of 4 columns give a maximum
                // of 40.
                using (var bar = new ProgressForm(_tableData.Content.Count * _tableData.Columns.Count))
                {
                    bar.Show();
                    bar.ProgressHeaderText = LocalizationManagerExtension.GetLocalizedString(ReportGeneratorLocalizationDictionary.ВыгрузкаДокумента);
                    bar.Update();

                    // Every exception in this loop and in the picture and border passes is
                    // passed on to the caller of GenerateDocument.
                    for (int n = 0; n < _tableData.Content.Count; n++)
                    {
                        var line = _tableData.Content[n];

                        // Cleared for each line because its keys are column indexes, which repeat
                        // on every line.
                        longStrCells.Clear();

                        var row = new object[_tableData.Columns.Count];

                        for (int m = 0; m < _tableData.Columns.Count; m++)
                        {
                            // Each line must have at least as many fields as the table has
                            // columns, or this indexing throws.
                            var fieldValue = line.Fields[m];
                            if (string.IsNullOrEmpty(fieldValue))
                            {
                                row[m] = string.Empty;
                            }
                            else
                            {
                                // With three columns where the middle field is "a\nb", the row
                                // array becomes [x, "", z] and longStrCells holds {1: "a\nb"}, so
                                // the multi-line text is filled in after SetRowData has written
                                // the row.
                                if (fieldValue.Length > C_LongStringLength || fieldValue.Contains("\n") || fieldValue.Contains("\r"))
                                {
                                    row[m] = string.Empty;
                                    longStrCells.Add(m, fieldValue);
                                }
                                else
                                {
                                    row[m] = fieldValue;
                                }
                            }
                            bar.ProgressValue++;
                        }

                        _excelSession.SetRowData(offset, line, row);
                        if (longStrCells.Count != 0)
                        {
                            _excelSession.FillLongStrValues(longStrCells, offset);
                        }

                        offset++;
                    }

                    // Pictures and borders are set only after every row has been written.
                    foreach (var icfg in _tableData.ImageConfigs)
                    {
                        _excelSession.SetPicture(icfg);
                    }

                    foreach (var borderCfg in _tableData.BorderConfigs)
                    {
                        _excelSession.SetBorder(borderCfg);
                    }
                }
            }
            catch
            {
                throw;
                
            }
        }
        private void DoColSpanAndRowSpan()
        {
            if (_cellsKit == null)
            {
                return;
            }

            foreach (var cell in _cellsKit.CellsToMerge)
            {
                var cellPosition = cell.Key;
                var cellValue = cell.Value;
                Guard.ThrowIf.Variable.IsNull(cellPosition, nameof(cellPosition));
                Guard.ThrowIf.Variable.IsNull(cellValue, nameof(cellValue));
                // Spans count the start cell: a cell at row 2 with RowSpan 3 ends at row 4, and a
                // span of 1 ends on the start row itself.
                int lastRow = cellPosition.Row + cellValue.RowSpan - 1;
                int lastCollumn = cellPosition.Column + cellValue.CollumnSpan - 1;
                _excelSession.MergeCells(cellPosition, lastRow, lastCollumn);
            }
        }
        private AcadTableData ReadDataFromWorkBook()
        {
            var result = new AcadTableData();
            for (int n = 0; n < _excelSession.SheetsCount; n++)
            {
                IRange worksheetRange = _excelSession.GetWorksheetRange(n + 1); // Because of sheetIndex starts from 1

                // A range of at most one row and one column is treated as empty and the sheet is
                // skipped.
                if (worksheetRange.ColumnsCount <= 1 && worksheetRange.RowsCount <= 1)
                {
                    continue;
                }
                
                var columnCount = worksheetRange.ColumnsCount;
                var rowCount = worksheetRange.RowsCount;

                var dataArr = worksheetRange.GetRangeData();
                
                ReadHeader(result, n, ref columnCount);
                ReadDataFromRange(result, dataArr, columnCount, rowCount);

                // Only the first sheet larger than a single cell is read; if none qualifies, the
                // result has no columns and no content.
                break;
            }

            return result;
        }

        private static void ReadDataFromRange(AcadTableData tableData, object[,] dataArr, int columnCount, int rowCount)
        {
            for (int row = 0; row < rowCount; row++)
            {
                AcadTableLineData tableLineData = new AcadTableLineData();
                bool hasText = false;
                for (int column = 0; column < columnCount; column++)
                {
                    string str = string.Empty;
                    // dataArr is indexed from 1 in both dimensions, hence the +1 on row and
                    // column.
                    var tmpObj = dataArr[row + 1, column + 1];
                    if (tmpObj != null)
                    {
                        str = tmpObj.ToString();
                    }

                    if (!string.IsNullOrEmpty(str))
                    {
                        hasText = true;
                    }

                    tableLineData.AddField(str);
                }

                // Rows whose cells are all empty are dropped, so blank lines inside the range
                // leave no gap in Content.
                if (hasText)
                {
                    tableData.Content.Add(tableLineData);
                }
            }
        }

        private void ReadHeader(AcadTableData tableData, int sheetIndex, ref int columnCount)
        {
            for (int n = 0; n < columnCount; n++)
            {
                object cellData = _excelSession.GetCellData(sheetIndex, n);

                if (cellData == null)
                {
                    tableData.AddColumn(string.Empty);
                }
                else
                {
                    string columnName = cellData.ToString();
                    tableData.AddColumn(columnName);
                }
            }

            // Trailing columns with empty names are removed from the right until a named one is
            // met: headers "A", "", "B", "", "" keep three columns, the inner empty one included.
            for (int n = columnCount - 1; n >= 0; n--)
            {
                if (!string.IsNullOrEmpty(tableData.Columns[n].Name))
                {
                    break;   
                }

                tableData.Columns.RemoveAt(n);
                columnCount--; // We also change the record count value if we remove the column
            }
        }

        private static List<IRow> ConvertToRowList(AcadTableData tableData)
        {
            var rows = new List<IRow>();
            // A null table gives an empty list.
            if (tableData == null) return rows;
            foreach (var contentItem in tableData.Content)
            {
                var row = new Row();
                // Fields become cells in order, so each cell index matches its column index.
                foreach (var str in contentItem.Fields)
                {
                    row.Cells.Add(new Cell(str));
                }

                rows.Add(row);
            }

            return rows;
        }

    #endregion
    }
}
