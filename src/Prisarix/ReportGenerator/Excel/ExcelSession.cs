/*
 * Wraps a ClosedXML workbook for writing and reading report sheets. A session comes from Create
 * for a new workbook or from TryOpenExcelSession for an existing file. It holds one current
 * worksheet that the writing methods act on, and SetFirstSheet resets it to the first sheet.
 * MakeTable writes headers into row 1 and styles the data rows below them, and SetRowData fills
 * one row. FinishGenerate saves to the stored file name and then disposes the session, so no calls
 * should follow it.
 */
using ClosedXML.Excel;
using ClosedXML.Excel.Drawings;

using Prisarix.Studio;
using Prisarix.Utils;
using static Prisarix.Utils.Excel.CellsKit;

using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;

namespace Prisarix.ReportGenerator.Excel;

public sealed class ExcelSession : IExcelSession
{
    private readonly XLWorkbook _workbook;
    private readonly string _fileName;
    /// <summary>
    /// The sheet that SetBorder, SetPicture, SetRowData, MakeTable and FillLongStrValues write to;
    /// AddSheet does not change it.
    /// </summary>
    private IXLWorksheet _worksheet;
    private readonly double _scaleCoefficient = 0.85;
    /// <summary>
    /// Kept open for a workbook read from disk and released in Dispose; null for a new workbook.
    /// </summary>
    private FileStream? _fileStream;

    private ExcelSession(string fileName, XLWorkbook workbook, FileStream? fileStream = null)
    {
        _fileName = fileName;
        _workbook = workbook;
        _fileStream = fileStream;
        IXLWorksheets worksheets = _workbook.Worksheets;
        Guard.ThrowIf.Variable.IsNull(worksheets);

        // A workbook with no sheets gets one added, so _worksheet always has a sheet to point at.
        if (worksheets.Count < 1)
        {
            worksheets.Add();
        }
        _worksheet = worksheets.First();
    }

    public static IExcelSession Create(string fileName)
    {
        Guard.ThrowIf.Argument.IsNull(fileName);

        XLWorkbook workbook = new();
        return new ExcelSession(fileName, workbook);
    }


    public static IExcelSession? TryOpenExcelSession(string fileName)
    {
        if (string.IsNullOrEmpty(fileName))
        {
            return default;
        }
        // A null or empty name returns null. Otherwise the file must exist, and it stays open for
        // reading, with other readers allowed, until the session is disposed.
        FileStream fileStream = new FileStream(fileName,
            FileMode.Open, FileAccess.Read, FileShare.Read);
        XLWorkbook workbook = new XLWorkbook(fileStream);

        return new ExcelSession(fileName, workbook, fileStream);
    }

    public string ResultFileName => _fileName;

    public void AddSheet()
    {
        IXLWorksheets? worksheets = _workbook.Worksheets;
        Guard.ThrowIf.Variable.IsNull(worksheets);

        worksheets.Add();
    }

    public void SetFirstSheet()
    {
        IXLWorksheets? worksheets = _workbook.Worksheets;
        Guard.ThrowIf.Variable.IsNull(worksheets);
        _worksheet = worksheets.First();
    }

    public void SetCurrentWorksheetName(string dataSheetSheetName)
    {
        Guard.ThrowIf.Argument.IsNull(dataSheetSheetName);

        _worksheet.Name = dataSheetSheetName;
    }

    public void Quit() => Dispose();

    public void Dispose()
    {
        _workbook.Dispose();
        _fileStream?.Dispose();
        // Clearing the field keeps a second Dispose from disposing the stream again.
        _fileStream = null;
    }
    public void SetBorder(BorderConfig config)
    {
        Guard.ThrowIf.Argument.IsNull(config);

        var range = _worksheet.Range(config.Top, config.Left, config.Bottom, config.Right);
        Guard.ThrowIf.Variable.IsNull(range);
        range.Style?.Border?.SetOutsideBorder(XLBorderStyleValues.Thin);
    }

    public void SetPicture(ImageInsertConfig config)
    {
        Guard.ThrowIf.Argument.IsNull(config);

        var range = _worksheet.Range(config.Top, config.Left, config.Bottom, config.Right);
        Guard.ThrowIf.Variable.IsNull(range);
        // The picture area is merged, and its first column is set to 0.2 of config.Width before
        // the image is scaled to fit it.
        range.Merge();
        int column = range.FirstColumn().ColumnNumber();
        int row = range.FirstRow().RowNumber();

        _worksheet.Column(column).Width = config.Width * 0.2;

        IXLCell? cell = _worksheet.Cell(row, column);

        Guard.ThrowIf.Variable.IsNull(cell);
        IXLPicture? image = _worksheet.AddPicture(config.Path).MoveTo(cell, 1, 1);
        Guard.ThrowIf.Variable.IsNull(image);

        // Scales the picture so its width is the column's pixel width less 2. For example,
        // config.Width 100 gives a column width of 20, which is 5 + 140 = 145 px, so a 286 px-wide
        // image gets coefficient 0.5.
        double coefficient = (GetWidthInPixels(column) - 2) / image.OriginalWidth;

        image.Scale(coefficient, false);
    }

    /// <summary>
    /// Converts a column width in character units to pixels. Below 1, the width is multiplied by
    /// 12; otherwise it is 5 plus the width times 7, rounded half away from zero. A width of 0.5
    /// gives 6, and 10 gives 75. Negative widths throw.
    /// </summary>
    private double GetWidthInPixels(int columnNumber)
    {
        //https://stackoverflow.com/questions/16700545/determining-the-pixel-size-of-a-column-width-in-epplus
        double columnWidth = _worksheet.Column(columnNumber).Width;
        if (columnWidth < 0)
        {
            throw new ArgumentOutOfRangeException("column", "Column Width cannot have a negative number");
        }
        int pxWidth;
        if (columnWidth < 1)
        {
            pxWidth = (int)Math.Round(columnWidth * 12d, 0, MidpointRounding.AwayFromZero);
        }
        else
        {
            pxWidth = 5 + (int)Math.Round(columnWidth * 7d, 0, MidpointRounding.AwayFromZero);
        }
        return pxWidth;
    }

    public void FillLongStrValues(SortedDictionary<int, string> longStrDic, int row)
    {
        Guard.ThrowIf.Argument.IsNull(longStrDic);

        foreach (KeyValuePair<int, string> item in longStrDic)
        {
            // Keys are zero-based column indexes, and the sorted order fills the row from left to
            // right.
            int column = item.Key + 1;
            IXLCell? cell = _worksheet.Cell(row, column);
            Guard.ThrowIf.Variable.IsNull(cell);
            cell.GetRichText();
            cell.Value = item.Value;
        }
    }

    public void SetRowData(int rowIndex, AcadTableLineData lineData, object[] rowData)
    {
        Guard.ThrowIf.Argument.IsNull(rowData);
        Guard.ThrowIf.Argument.IsNull(lineData);

        IXLCell? cell = _worksheet.Cell(rowIndex, 1);
        Guard.ThrowIf.Variable.IsNull(cell);
        // With transpose set, the values run across the row starting at column 1 instead of down
        // the column.
        cell.InsertData(rowData, true);

        IXLRow? row = _worksheet.Row(rowIndex);
        Guard.ThrowIf.Variable.IsNull(row);

        row.Style.Alignment.WrapText = true;

        // Black rows keep the default font color; any other color is copied as ARGB onto the whole
        // row.
        if (lineData.RowColor != CwColors.Black)
        {
            XLColor color = XLColor.FromArgb(lineData.RowColor.A,
                    lineData.RowColor.R, lineData.RowColor.G,
                    lineData.RowColor.B);
            row.Style.Font.FontColor = color;
        }
    }

    public void MergeCells(CellCoord cellPosition, int rightBotRow, int rightBotCol)
    {
        Guard.ThrowIf.Argument.IsNull(cellPosition);

        var range = _worksheet.Range(cellPosition.Row, cellPosition.Column, rightBotRow, rightBotCol);
        Guard.ThrowIf.Variable.IsNull(range);
        range.Merge();
    }

    public void MakeTable(AcadTableData tableData)
    {
        Guard.ThrowIf.Argument.IsNull(tableData);

        // Each column gets its header in row 1 and a width of its Width times _scaleCoefficient.
        // The whole sheet column is centered, and SetColumnStyle then sets the alignment of the
        // data rows.
        for (int i = 0; i < tableData.Columns.Count; i++)
        {
            AcadTableColumn column = tableData.Columns[i];
            double columnWidth = column.Width * _scaleCoefficient;
            IXLCell? cell = _worksheet.Cell(1, i + 1);
            Guard.ThrowIf.Variable.IsNull(cell);
            cell.Value = column.Name;

            XLColor color = XLColor.FromArgb(
                column.FontColor.A,
                column.FontColor.R,
                column.FontColor.G,
                column.FontColor.B);

            cell.Style.Font.FontColor = color;

            IXLColumn? sheetColumn = _worksheet.Column(i + 1);
            Guard.ThrowIf.Variable.IsNull(sheetColumn);
            sheetColumn.Width = columnWidth;
            sheetColumn.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            string? tmpColumnName = GetExcelColumnName(i + 1);

            SetColumnStyle(column, tmpColumnName, tableData.Content.Count);
        }
    }

    /// <summary>
    /// Builds the letter name of a 1-based column in bijective base 26. For 28, remainder 1 gives
    /// "B", then (28 - 1) / 26 = 1 gives "A", so the result is "AB"; 26 gives "Z".
    /// </summary>
    private string GetExcelColumnName(int columnNumber)
    {
        string columnName = "";

        while (columnNumber > 0)
        {
            int reminder = (columnNumber - 1) % 26;
            columnName = Convert.ToChar(65 + reminder) + columnName;
            columnNumber = (columnNumber - reminder) / 26;
        }
        return columnName;
    }

    private void SetColumnStyle(AcadTableColumn column, string columnName, int rowCount)
    {
        // With no content rows, there is no data range to style.
        if (rowCount == 0)
        {
            return;
        }

        // Data starts at row 2 because row 1 holds the header, so three rows in column C span
        // C2:C4.
        string firstCell = columnName + "2";
        string lastCell = columnName + (rowCount + 1);

        IXLRange? range = _worksheet.Range(firstCell, lastCell);
        Guard.ThrowIf.Variable.IsNull(range);

        range.Style.Alignment.Horizontal = GetAlign(column.Aligment);
        range.Style.NumberFormat.Format = "@";
    }

    /// <summary>
    /// Unrecognized alignment values fall back to left.
    /// </summary>
    private XLAlignmentHorizontalValues GetAlign(AcadTableAligment align)
    {
        return align switch
        {
            AcadTableAligment.LEFT_ALIGMENT => XLAlignmentHorizontalValues.Left,
            AcadTableAligment.CENTER_ALIGMENT => XLAlignmentHorizontalValues.Center,
            AcadTableAligment.RIGHT_ALIGMENT => XLAlignmentHorizontalValues.Right,
            _ => XLAlignmentHorizontalValues.Left,
        };
    }
    public int SheetsCount => _workbook.Worksheets?.Count ?? 0;

    /// <summary>
    /// The sheet index is 1-based here, while GetCellData takes a zero-based one.
    /// </summary>
    public IRange GetWorksheetRange(int sheetIndex)
    {
        IXLWorksheet? worksheet = _workbook.Worksheets?.Worksheet(sheetIndex);
        Guard.ThrowIf.Variable.IsNull(worksheet);

        IXLRange? range = worksheet.RangeUsed();
        Guard.ThrowIf.Variable.IsNull(range);

        return new ExcelRange(range);
    }

    public string GetCellData(int sheetIndex, int cellIndex)
    {
        IXLWorksheets? worksheets = _workbook.Worksheets;
        Guard.ThrowIf.Variable.IsNull(worksheets);

        IXLWorksheet? sheet = worksheets.Worksheet(sheetIndex + 1);
        Guard.ThrowIf.Variable.IsNull(sheet);

        // Always reads row 1, the header row, at column cellIndex + 1 of sheet sheetIndex + 1.
        IXLCell? cell = sheet.Cell(1, cellIndex + 1);
        Guard.ThrowIf.Variable.IsNull(cell);

        return cell.Value.ToString() ?? string.Empty;
    }

    public void FinishGenerate()
    {
        // Saving happens first, and the finally disposes the workbook and stream even when SaveAs
        // throws.
        try
        {
            _workbook.SaveAs(_fileName);
        }
        finally
        {
            Dispose();
        }
    }
}
