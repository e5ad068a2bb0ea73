/*
 * Contract for a disposable Excel writing session that adds and names sheets, fills rows, merges
 * cells, sets borders and pictures, and reports a result file name. IRange gives a worksheet's
 * column and row counts and its cell values as a two-dimensional array, which may be null.
 */
using System;
using System.Collections.Generic;
using Prisarix.Studio;
using static Prisarix.Utils.Excel.CellsKit;

namespace Prisarix.ReportGenerator.Excel
{
	public interface IExcelSession : IDisposable
	{
		string? ResultFileName { get; }
		void AddSheet();
		void SetFirstSheet();
		void SetCurrentWorksheetName(string dataSheetSheetName);
		void Quit();

		void SetBorder(BorderConfig config);

		void SetPicture(ImageInsertConfig config);


		void FillLongStrValues(SortedDictionary<int, string> longStrDic, int row);
		void SetRowData(int rowIndex, AcadTableLineData lineData, object[] rowData);


		void MergeCells(CellCoord cellPosition, int rightBotRow, int rightBotCol);
		void MakeTable(AcadTableData tableData);
		int SheetsCount { get; }
		IRange GetWorksheetRange(int sheetIndex);
		string GetCellData(int sheetIndex, int cellIndex);
		void FinishGenerate();
	}

	public interface IRange
	{
		int ColumnsCount { get; }
		int RowsCount { get; }
		object[,]? GetRangeData();
	}
}
