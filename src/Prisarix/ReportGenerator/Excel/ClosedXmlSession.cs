/*
 * Runs an Excel session on a ClosedXML workbook, either a new one for writing or one opened from a
 * file for reading. TryCreateExcelSession stores the save path in a static field, so every session
 * saves to, and reports, the last path set. TryOpenExcelSession keeps its read stream so that Quit
 * can close it. Writing methods act on one current worksheet, which the constructor picks and
 * SetFirstSheet resets. FinishGenerate saves and then disposes, which ends the session. Reading
 * goes through SheetsCount, GetWorksheetRange and GetCellData.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using Prisarix.Studio;
using Prisarix.Utils;
using Prisarix.Utils.Excel;

namespace Prisarix.ReportGenerator.Excel
{
    public sealed class ClosedXmlSession : IExcelSession
    {
        public static IExcelSession TryCreateExcelSession(string fileName)
        {
            Guard.ThrowIf.Argument.IsNull(fileName, nameof(fileName));

            // The field is static, so this call overwrites the path for every session, including
            // ones created earlier.
            _fileName = fileName;

            return new ClosedXmlSession(new XLWorkbook());
        }

        public static IExcelSession? TryOpenExcelSession(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return null;

            // Throws if the file cannot be opened. The stream stays open for the workbook's
            // lifetime and is closed by Quit.
            var fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            return new ClosedXmlSession(new XLWorkbook(fileStream), fileStream);
        }

        private ClosedXmlSession(XLWorkbook workbook, FileStream? fileStream = null)
        {
            Guard.ThrowIf.Argument.IsNull(workbook, nameof(workbook));

            _workbook = workbook;
            _fileStream = fileStream;
            var worksheets = _workbook.Worksheets;
            Guard.ThrowIf.Variable.IsNull(worksheets, nameof(worksheets));

            // Makes sure a worksheet exists so that _worksheet is always set.
            if(worksheets!.Count < 1)
                worksheets!.Add();

            _worksheet = worksheets.First()!;
        }

        public string? ResultFileName => _fileName;

        public void AddSheet()
        {
            var worksheets = _workbook.Worksheets;
            Guard.ThrowIf.Variable.IsNull(worksheets, nameof(worksheets));

            // The new sheet does not become current; writes still go to _worksheet.
            worksheets!.Add();
        }
        public void SetFirstSheet()
        {
            var worksheets = _workbook.Worksheets;
            Guard.ThrowIf.Variable.IsNull(worksheets, nameof(worksheets));

            if(worksheets!.FirstOrDefault() == null)
                AddSheet();

            _worksheet = worksheets!.First()!;
        }

        public void SetCurrentWorksheetName(string dataSheetSheetName)
        {
            _worksheet.Name = dataSheetSheetName;
        }

        public void Dispose() => Quit();

        public void Quit()
        {
            _workbook.Dispose();
            _fileStream?.Dispose();
            // Clearing the field keeps a second Quit from disposing the stream again.
            _fileStream = null;
        }

        public void SetBorder(BorderConfig config)
        {
            Guard.ThrowIf.Argument.IsNull(config, nameof(config));

            var range = _worksheet.Range(config.Top, config.Left, config.Bottom, config.Right);
            Guard.ThrowIf.Variable.IsNull(range, nameof(range));

            // Draws only a thin outline around rows Top to Bottom and columns Left to Right.
            range!.Style?.Border?.SetOutsideBorder(XLBorderStyleValues.Thin);
        }

        public void SetPicture(ImageInsertConfig config)
        {
            var range = _worksheet.Range(config.Top, config.Left, config.Bottom, config.Right);
            Guard.ThrowIf.Variable.IsNull(range, nameof(range));

            // The range is merged so the picture area acts as one cell; only its first column is
            // resized.
            range!.Merge();

            var column = range!.FirstColumn()!.ColumnNumber();
            var row = range.FirstRow()!.RowNumber();

            // The factor 0.2 turns config.Width into a column width in characters; for example,
            // 100 becomes 20.
            _worksheet.Column(column).Width = config.Width * 0.2;

            var cell = _worksheet.Cell(row, column);
            Guard.ThrowIf.Variable.IsNull(cell, nameof(cell));
            
            // The picture is anchored one pixel in from the top-left corner of the first cell.
            var image = _worksheet.AddPicture(config.Path).MoveTo(cell!, 1, 1);
            Guard.ThrowIf.Variable.IsNull(image, nameof(image));

            double imageWidth = GetWidthInPixels(column) - 2; //2 = две вертикальных границы ячейки
            // Fits the picture to the column width. A width of 20 characters is 145 px; taking off
            // 2 leaves 143, so a 286 px wide image gets a factor of 0.5.
            var scale = imageWidth / image!.OriginalWidth;
            image.Scale(scale, false);
        }

        private double GetWidthInPixels(int columnNumber)
        {
            var widthInChars = _worksheet.Column(columnNumber).Width;
            int widthInPixels;

            if (widthInChars < 0)
                throw new ArgumentOutOfRangeException("column", "Column Width cannot have a negative number");

            // Widths of one character or more use 5 + round(7 × chars), so 8.43 gives 64. Smaller
            // widths use round(12 × chars), so 0.5 gives 6.
            if (widthInChars >= 1)
                widthInPixels = 5 + (int)Math.Round(widthInChars * 7, 0, MidpointRounding.AwayFromZero);
            else
                widthInPixels = (int)Math.Round(widthInChars * 12, 0, MidpointRounding.AwayFromZero);

            return widthInPixels;
        }
        
        public void FillLongStrValues(SortedDictionary<int, string> longStrDic, int row)
        {
            Guard.ThrowIf.Argument.IsNull(longStrDic, nameof(longStrDic));

            foreach (KeyValuePair<int, string> keyValuePair in longStrDic)
            {
                // Keys are zero-based column indices; the sheet's columns start at 1.
                var currentColumn = keyValuePair.Key + 1;

                var cell =  _worksheet.Cell(row, currentColumn);
                Guard.ThrowIf.Variable.IsNull(cell, nameof(cell));

                cell!.GetRichText();
                cell.Value = keyValuePair.Value;
            }
        }

        public void SetRowData(int rowIndex, AcadTableLineData lineData, object[] rowData)
        {
            Guard.ThrowIf.Argument.IsNull(rowData, nameof(rowData));
            Guard.ThrowIf.Argument.IsNull(lineData, nameof(lineData));

            var cell = _worksheet.Cell(rowIndex, 1);
            Guard.ThrowIf.Variable.IsNull(cell, nameof(cell));

            // The transposed insert lays rowData across the row, starting at column A, instead of
            // down the column.
            cell!.InsertData(rowData, true);

            var row = _worksheet.Row(rowIndex);
            Guard.ThrowIf.Variable.IsNull(row, nameof(row));

            // Wrapping applies to the whole sheet row, not only to the inserted cells.
            row!.Style.Alignment.WrapText = true;

            // Black lines keep the sheet's default font color; any other RowColor is applied to
            // the whole row.
            if (lineData.RowColor != CwColors.Black)
            {
                var color = XLColor.FromArgb(lineData.RowColor.A, lineData.RowColor.R, lineData.RowColor.G, lineData.RowColor.B);
                row.Style.Font.FontColor = color;
            }
        }

        public void MergeCells(CellsKit.CellCoord cellPosition, int rightBotRow, int rightBotCol)
        {
            // Both corners are 1-based (row, column), the same numbering as CellsKit coordinates.
            var range = _worksheet.Range(cellPosition.Row, cellPosition.Column, rightBotRow, rightBotCol);
            Guard.ThrowIf.Variable.IsNull(range, nameof(range));

            range!.Merge();
        }


        public void MakeTable(AcadTableData tableData)
        {
            for (int i = 0; i < tableData.Columns.Count; i++)
            {
                AcadTableColumn column = tableData.Columns[i];

                // The coefficient shrinks the stored width; for example, 30 becomes 25.5.
                var columnWidth = column.Width * _scaleCoefficient;

                var cell = _worksheet.Cell(1, i + 1);
                Guard.ThrowIf.Variable.IsNull(cell, nameof(cell));

                cell!.Value = column.Name;

                XLColor fontColor = XLColor.FromArgb(column.FontColor.A, column.FontColor.R, column.FontColor.G, column.FontColor.B);
                cell.Style.Font.FontColor = fontColor;
                                                        
                var sheetColumn = _worksheet.Column(i + 1);
                Guard.ThrowIf.Variable.IsNull(sheetColumn, nameof(sheetColumn));

                sheetColumn!.Width = columnWidth;
                // Centering applies to the whole column; SetColumnStyle then overrides it for the
                // data rows.
                sheetColumn.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

                SetColumnStyle(column, GetExcelColumnName(i + 1), tableData.Content.Count);
            }
        }

        private string GetExcelColumnName(int columnNumber)
        {
            string columnName = "";

            // Works as bijective base 26: 1 gives A and 26 gives Z. For 28, the remainder 1 gives
            // B, then (28 − 1) / 26 = 1 gives A, so the result is AB.
            while (columnNumber > 0)
            {
                int currentLetterNumber = (columnNumber - 1) % 26;
                char currentLetter = Convert.ToChar(currentLetterNumber + 65);
                columnName = currentLetter + columnName;
                columnNumber = (columnNumber - currentLetterNumber) / 26;
            }

            return columnName;
        }

        private void SetColumnStyle(AcadTableColumn column, string columnName, int rowCount)
        {
            // With no content the range would be, for example, A2:A1, so nothing is styled.
            if (rowCount == 0)
                return;

            string first = columnName + "2";
            string last = columnName + (rowCount + 1).ToString();

            var range = _worksheet.Range(first, last);
            Guard.ThrowIf.Variable.IsNull(range, nameof(range));

            range!.Style.Alignment.Horizontal = GetAlign(column.Aligment);
            // "@" is Excel's text format, so strings that look like numbers stay as written.
            range.Style.NumberFormat.Format = "@";
        }

        private XLAlignmentHorizontalValues GetAlign(AcadTableAligment align)
        {
            switch (align)
            {
                case AcadTableAligment.CENTER_ALIGMENT:
                    return XLAlignmentHorizontalValues.Center;
                case AcadTableAligment.LEFT_ALIGMENT:
                    return XLAlignmentHorizontalValues.Left;
                case AcadTableAligment.RIGHT_ALIGMENT:
                    return XLAlignmentHorizontalValues.Right;

                default: 
                    // Any alignment value not listed falls back to Left.
                    return XLAlignmentHorizontalValues.Left;
            }
        }

        public int SheetsCount => _workbook.Worksheets?.Count ?? 0;

        public IRange GetWorksheetRange(int sheetIndex)
        {
            // sheetIndex goes straight to Worksheet, which counts from 1, while GetCellData adds 1
            // to a zero-based index.
            var worksheet = _workbook.Worksheets?.Worksheet(sheetIndex);
            Guard.ThrowIf.Variable.IsNull(worksheet, nameof(worksheet));

            var range = worksheet!.RangeUsed();

            Guard.ThrowIf.Variable.IsNull(range, nameof(range));

            return new ClosedXmlRange(range!);
        }

        public string GetCellData(int sheetIndex, int cellIndex)
        {
            var worksheets = _workbook.Worksheets;
            Guard.ThrowIf.Variable.IsNull(worksheets, nameof(worksheets));

            var sheet = worksheets!.Worksheet(sheetIndex + 1);
            Guard.ThrowIf.Variable.IsNull(sheet, nameof(sheet));

            // Reads row 1 only. Both indices are zero-based and are shifted by one, so (0, 2)
            // reads cell C1 of the first sheet.
            var cell = sheet!.Cell(1, cellIndex + 1);
            Guard.ThrowIf.Variable.IsNull(cell, nameof(cell));

            return cell!.Value.ToString();
        }

        public void FinishGenerate()
        {
            try
            {
                // Saves to the static path set by TryCreateExcelSession. The Quit in finally
                // disposes the workbook and the stream even if saving throws.
                _workbook.SaveAs(_fileName);
            }
            finally
            {
                Quit();
            }
        }

        /// <summary>
        /// This field is shared by every session, and TryOpenExcelSession leaves it as it is.
        /// </summary>
        private static string? _fileName;

        private IXLWorksheet _worksheet;
        private readonly XLWorkbook _workbook;
        private FileStream? _fileStream;

        /// <summary>
        /// Factor applied to every column width in MakeTable.
        /// </summary>
        private readonly double _scaleCoefficient = 0.85;
    }
}
