/*
 * Reads the first worksheet that has more than one used row or column into a list of rows of
 * string cells. Read opens the file. ReadHeader collects the row-1 headers and trims the trailing
 * blank ones. ReadDataFromRange copies the non-empty lines up to that column count, and
 * ConvertToRowList turns each line's fields into cells. A failure while parsing yields an empty
 * list rather than an exception.
 */
using Prisarix.Studio;
using Prisarix.Utils;

using System.Collections.Generic;

namespace Prisarix.ReportGenerator.Excel;

internal sealed class ExcelReader
{
    public List<IRow> Read(string fileName)
    {
        Guard.ThrowIf.Argument.IsNull(fileName);
        using var excelSession = ExcelSession.TryOpenExcelSession(fileName) ?? throw new System.Exception();

        try
        {
            return ConvertToRowList(ReadDataFromWorkBook(excelSession));
        }
        catch
        {
            // Parsing failures become an empty result, but a failure to open the file happens
            // before this try and still throws.
            return [];
        }
    }

    private AcadTableData ReadDataFromWorkBook(IExcelSession excelSession)
    {
        AcadTableData tableData = new();

        for (int i = 0; i < excelSession.SheetsCount; i++)
        {
            IRange? range = excelSession.GetWorksheetRange(i + 1);
            if (range == null || range.ColumnsCount > 1 || range.RowsCount > 1)
            {
                int columnCount = range.ColumnsCount;
                int rowCount = range.RowsCount;
                object[,] dataArr = range.GetRangeData();

                // ReadHeader can shrink columnCount, so it must run before the data copy, which
                // reads only the trimmed number of columns.
                ReadHeader(excelSession, tableData, i, ref columnCount);
                ReadDataFromRange(tableData, dataArr, columnCount, rowCount);

                break;
            }
        }

        return tableData;
    }

    private static void ReadDataFromRange(AcadTableData tableData,
        object[,] dataArr, int columnCount, int rowCount)
    {
        for (int i = 0; i < rowCount; i++)
        {
            AcadTableLineData lineData = new AcadTableLineData();
            bool isNotEmpty = false;
            for (int j = 0; j < columnCount; j++)
            {
                string? cageData = dataArr[i + 1, j + 1].ToString();
                if (!string.IsNullOrEmpty(cageData))
                {
                    isNotEmpty = true;
                }
                // A null ToString result is skipped, but an empty string is kept, so a line holds
                // blank fields between filled ones.
                if (cageData != null)
                {
                    lineData.AddField(cageData);
                }
            }
            if (isNotEmpty)
            {
                tableData.Content.Add(lineData);
            }
        }
    }

    private void ReadHeader(IExcelSession excelSession, AcadTableData tableData, int sheetIndex, ref int columnCount)
    {
        for (int j = 0; j < columnCount; j++)
        {
            string? cellData = excelSession.GetCellData(sheetIndex, j);

            tableData.AddColumn(cellData);
        }
        // Drops trailing columns whose header is empty: for headers "Id", "Name", "" the count
        // goes from 3 to 2, and data in the third column is ignored.
        for (int i = columnCount - 1; i >= 0; i--)
        {
            if (!string.IsNullOrEmpty(tableData.Columns[i].Name))
            {
                break;
            }
            tableData.Columns.RemoveAt(i);
            columnCount--;
        }
    }

    private static List<IRow> ConvertToRowList(AcadTableData? tableData)
    {
        List<IRow> res = [];
        if (tableData == null)
        {
            return res;
        }

        foreach (AcadTableLineData line in tableData.Content)
        {
            Row row = new();
            foreach (string item in line.Fields)
            {
                row.Cells.Add(new Cell(item));
            }
            res.Add(row);
        }

        return res;
    }
}
