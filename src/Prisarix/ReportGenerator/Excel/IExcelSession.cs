/*
 * Contract for a spreadsheet session that writes report tables, pictures and borders, reads sheets
 * back, and is disposed when done; ExcelSession implements it.
 */
using Prisarix.Studio;
using static Prisarix.Utils.Excel.CellsKit;

using System;
using System.Collections.Generic;

namespace Prisarix.ReportGenerator.Excel;

public interface IExcelSession : IDisposable
{
    void SetPicture(ImageInsertConfig config);
    void SetBorder(BorderConfig config);
    void SetCurrentWorksheetName(string dataSheetSheetName);
    void SetFirstSheet();
    void SetRowData(int rowIndex, AcadTableLineData lineData, object[] rowData);
    void MergeCells(CellCoord cellPosition, int rightBotRow, int rightBotCol);
    void MakeTable(AcadTableData tableData);
    void AddSheet();
    int SheetsCount { get; }
    /// <summary>
    /// In ExcelSession this takes a 1-based sheet index, while GetCellData takes a zero-based one.
    /// </summary>
    IRange GetWorksheetRange(int sheetIndex);
    string GetCellData(int sheetIndex, int cellIndex);
    void FillLongStrValues(SortedDictionary<int, string> longStrDic, int row);
    void FinishGenerate();
}
