/*
 * Turns a list of records, or rows already prepared, into a Word document built from a template.
 * The record overloads flatten each record into a row of strings through a DataGridReport and then
 * call the row overload. That overload resolves the template path, asks the messages service to
 * accept it, gets an output file name from the same service, opens an OpenXML Word session and
 * hands the rows and template to MsWordReportGenerator. A rejected template or an empty file name
 * ends the call with no document, and the created file is opened only when writing succeeded and
 * writeData asks for it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Prisarix.ReportGenerator.Data;
using Prisarix.Utils;
using Row = Prisarix.Utils.Row;
using Prisarix.Platform.Platform;

namespace Prisarix.ReportGenerator.Documents
{
    /// <summary>
    /// Generator of Cae documents
    /// </summary>
    [Component]
    public sealed class CaeDocumentGenerator : IDocumentGenerator
    {
        private readonly IExportDocumentMessagesService _documentMessagesService;

        public CaeDocumentGenerator(IExportDocumentMessagesService documentMessagesService)
        {
            Guard.ThrowIf.Argument.IsNull(documentMessagesService, nameof(documentMessagesService));
            _documentMessagesService = documentMessagesService;
        }
        public static bool IsUserLocationSelect { get; set; } = true;

        public static bool IsOpenDocumentAfterCreation { get; set; } = true;

        public bool UseCustomTemplate { get; set; }

        public void Write(Type rowType, System.Collections.IList recordList, AcadWordWriteData writeData)
        {
            var rows = GetRows(rowType, recordList);
            Write(rows, writeData, null);
        }

        public void Write(Type rowType, System.Collections.IList recordList, AcadWordWriteData writeData, ICustomFieldValuesSource source)
        {
            var rows = GetRows(rowType, recordList);
            Write(rows, writeData, source);
        }

        public void Write(IReadOnlyList<IRow> rows, AcadWordWriteData writeData, ICustomFieldValuesSource source)
        {
            Guard.ThrowIf.Argument.IsNull(rows, nameof(rows));

            // A .dot path is swapped for its .dotx sibling, when that file exists, before the
            // template check sees it.
            string templatePath = GetTemplate(writeData.TemplatePath);
            if (!_documentMessagesService.CheckTemplate(templatePath))
            {
                return;
            }

                Guard.ThrowIf.Variable.IsNull(templatePath, nameof(templatePath));

            var wordSession = TryCreateWordSession(writeData);
            if (wordSession == null)
            {
                return;
            }

            var msWordReportGenerator = new MsWordReportGenerator(wordSession);

            // The flag read here comes from writeData, not from the static
            // IsOpenDocumentAfterCreation property.
            if (msWordReportGenerator.Write(rows, templatePath, source) && writeData.IsOpenDocumentAfterCreation)
            {
                Guard.ThrowIf.Variable.IsNull(wordSession.ResultFileName, nameof(wordSession.ResultFileName));
                _documentMessagesService.OpenCreatedFile(wordSession.ResultFileName);
            }
        }

        private string GetTemplate(string initialTemplatePath)
        {
            // Null or empty paths are returned unchanged, and CheckTemplate then decides whether
            // the write goes on.
            if (string.IsNullOrEmpty(initialTemplatePath))
            {
                return initialTemplatePath;
            }

            // The extension match ignores case: for "report.DOT" the method returns "report.DOTx"
            // if that file exists, otherwise "report.DOT" itself.
            if (Path.GetExtension(initialTemplatePath).Equals(".dot", StringComparison.OrdinalIgnoreCase))
            {
                string xTemplateFilesSupport = initialTemplatePath + "x";
                if (File.Exists(xTemplateFilesSupport))
                {
                    return xTemplateFilesSupport;
                }
            }
            return initialTemplatePath;
        }

    
        private IWordSession TryCreateWordSession(AcadWordWriteData writeData)
        {
            string fileName = _documentMessagesService.GetWordFileName(writeData);
            // An empty name ends the write before any session or document is created.
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }

            return OpenXmlWordSession.TryCreateWordSession(fileName);
        }

        private List<IRow> GetRows(Type rowType, System.Collections.IList recordList)
        {
            var report = new Studio.DataGridReport.Report();
            report.Initialize(rowType, recordList);

            var rows = new List<IRow>(report.ColumnInfoList.Count);

            // Each record becomes one row, in DataList order, holding the strings GetObjectData
            // returns for it.
            foreach (var record in report.DataList)
            {
                rows.Add(CreateRow(report.GetObjectData(record)));
            }

            return rows;
        }

        private Row CreateRow(IReadOnlyList<string> p)
        {
            var row = new Row(p.Count);

            // Cell j receives string j, so the row has exactly as many filled cells as the record
            // has values.
            for (int j = 0; j < p.Count; j++)
            {
                row.Cells[j].Value = p[j];
            }

            return row;
        }
    }
}
