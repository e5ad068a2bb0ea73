/*
 * Builds a semicolon-separated text file with every value quoted from a DocReport. The constructor
 * copies the pattern's columns (only the visible ones unless showInvisibleColumns is set) into an
 * AcadTableData. It also copies each record's color and the field strings for those same columns.
 * GenerateCsvFile then writes a header line of column names and one line per record, doubling any
 * embedded quotes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;


namespace Prisarix.ReportGenerator
{
    public class CsvGenerator
    {
        readonly AcadTableData _tableData;

        public CsvGenerator(DocReport docReport, bool showInvisibleColumns = false)
        {
            List<PatternDocumentColumnItem> columnPatternItems =
                docReport.Pattern.Document.GetChildren<PatternDocumentColumnItem>();

            _tableData = new AcadTableData();

            foreach (PatternDocumentColumnItem documentColumnItemItem in columnPatternItems)
            {
                // This visibility test must match the one on the fields below, so that each line
                // has exactly one field per added column.
                if (documentColumnItemItem.Visible || showInvisibleColumns)
                    _tableData.AddColumn(documentColumnItemItem.Text, documentColumnItemItem.Width);
            }

            foreach (DocRecord record in docReport.DocRecords)
            {
           
                var recordInfo = new AcadTableLineData();
                recordInfo.ColorA = record.RecordColor.A;
                recordInfo.ColorR = record.RecordColor.R;
                recordInfo.ColorG = record.RecordColor.G;
                recordInfo.ColorB = record.RecordColor.B;

                // Fields are picked by pattern index i, so record.Fields has to run parallel to
                // the full pattern column list, hidden columns included.
                for (int i = 0; i < columnPatternItems.Count; i++)
                {
                    if (columnPatternItems[i].Visible || showInvisibleColumns)
                        recordInfo.AddField(record.Fields[i].StringValue);
                }
                _tableData.Content.Add(recordInfo);
            }
        }
        
        public void GenerateCsvFile(string fileName)
        {
            try
            {
                // The existing file is removed before the column check, so a table with no columns
                // leaves no file at all.
                if (File.Exists(fileName))
                    File.Delete(fileName);

                if (_tableData.Columns.Count == 0)
                    return;

                var builder = new StringBuilder();

                var template = string.Empty;
                for (int columnIndex = 0; columnIndex < _tableData.Columns.Count; columnIndex++)
                {
                    AcadTableColumn column = _tableData.Columns[columnIndex];
                    builder.Append($"\"{column.Name}\";");
                    // For three columns the template ends up as "{0}";"{1}";"{2}" once the
                    // trailing separator is cut below.
                    template += $"\"{{{columnIndex}}}\";";
                }

                // Drops the trailing semicolon from the header before the line break.
                builder.Remove(builder.Length - 1, 1);
                builder.Append(Environment.NewLine);
                template = template.Remove(template.Length - 1);

                foreach (AcadTableLineData record in _tableData.Content)
                {
                    var tableFields = QuotasSymbols(record.Fields);
                    // string.Format throws a FormatException if a record has fewer fields than
                    // there are columns; null fields print as empty text.
                    builder.AppendLine(string.Format(template, tableFields.ToArray()));
                }

                // The text is encoded with code page 1251.
                File.WriteAllText(fileName, builder.ToString(), Encoding.GetEncoding(1251));
            }
            catch (Exception)
            {
                throw;
            }
        }

        IEnumerable<string> QuotasSymbols(IEnumerable<string> values)
        {
            foreach (string value in values)
            {
                // Doubles each quote, as CSV requires inside quoted values; null passes through as
                // null.
                yield return value?.Replace("\"", "\"\"");
            }
        }
    }
}
