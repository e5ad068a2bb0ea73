/*
 * Turns a report document into Excel sheet descriptions. GetExcelSheets checks the document and
 * its Report, then adds an optional first sheet listing the document's own property names and
 * values, then always appends a sheet built from the pattern's columns and the report's records.
 * The result therefore holds one or two sheets, with the table sheet always last.
 */
using System.Collections.Generic;

using Prisarix.Acad.ObjectsStuff;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.ReportGenerator.Excel;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Tree;
using Prisarix.Utils.Excel;

namespace Prisarix.CAE.Report._Common;

public sealed class ExcelSheetGeneratorForDocument
{
    public IReadOnlyList<ExcelSheet> GetExcelSheets(ReportDocument document)
    {
        Guard.ThrowIf.Argument.IsNull(document);
        var docReport = document.Report;
        Guard.ThrowIf.Variable.IsNull(docReport);

        var sheets = new List<ExcelSheet>();
        // Only documents that implement IReportExcelCommonData produce this sheet; otherwise the
        // list holds just the table sheet.
        if (GetReportCommonData(document) is { } commonSheet)
        {
            sheets.Add(commonSheet);
        }

        // A null DocumentTablePageText becomes an empty sheet name rather than failing.
        sheets.Add(GetTableExcelSheet(document.DocumentTablePageText ?? string.Empty, docReport));

        return sheets;
    }

    private ExcelSheet? GetReportCommonData(ReportDocument document) 
    {
        if (document is not IReportExcelCommonData)
        {
            return null;
        }
        
        // Properties are read by reflection on the runtime type, with the extractor parameterized
        // by PropertyAttribute and ExcelPropertyOrderAttribute.
        var provider = new ObjectPropertyExtractor<Reflection.PropertyAttribute, ExcelPropertyOrderAttribute>(document.GetType());
        var data = provider.GetProperties(document);
        
        var tableData = new AcadTableData();
        // The result is two columns, a left-aligned name column of width 100 and a centered value
        // column of width 40, one line per property.
        tableData.AddColumn(CaeProjectLocalizationDictionary.Параметры.GetLocalizedString(), 100, AcadTableAligment.ByLeftSide);
        tableData.AddColumn(CaeProjectLocalizationDictionary.Значения.GetLocalizedString(), 40, AcadTableAligment.ByCenter);
        
        foreach (var sPropertyData in data)
        {
            var line = new AcadTableLineData();
            line.AddField(sPropertyData.DisplayName);
            line.AddField(sPropertyData.Value);
            tableData.Content.Add(line);
        }
        
        return new ExcelSheet(document.DocumentPageText ?? "", tableData, new CellsKit(), true);
    }

    private ExcelSheet GetTableExcelSheet(string sheetName, DocReport docReport)
    {
        var docPattern = docReport.Pattern;
        Guard.ThrowIf.Variable.IsNull(docPattern);
        // The positions in this column list must line up with the positions of each record's
        // Fields.
        var columns = ((ItemComposite)docPattern.Document).GetChildren<PatternDocumentColumnItem>();

        var tableData = new AcadTableData();
        foreach (var column in columns)
        {
            if (column.Visible)
            {
                tableData.AddColumn(column.Text, column.Width);
            }
        }
        
        foreach (var docRecord in docReport.DocRecords)
        {
            // The record's color is copied component by component into the line.
            var tableLine = new AcadTableLineData
            {
                ColorA = docRecord.RecordColor.A,
                ColorR = docRecord.RecordColor.R,
                ColorG = docRecord.RecordColor.G,
                ColorB = docRecord.RecordColor.B
            };
            
            // Loops over all columns, not only visible ones, so i stays aligned with
            // docRecord.Fields. For example, with columns A visible, B hidden and C visible,
            // fields 0 and 2 are written and field 1 is skipped.
            for (var i = 0; i < columns.Count; i++)
            {
                if (!columns[i].Visible)
                {
                    continue;
                }
                
                tableLine.AddField(docRecord.Fields[i].StringValue);
            }
            
            tableData.Content.Add(tableLine);
        }

        return new ExcelSheet(sheetName, tableData, new CellsKit(), true);
    }
}
