/*
 * Writes the active report to a .docx file through the document generator. The generator fills the
 * pattern's Word template with the report rows. A stamp data provider is also passed along.
 */
using System;
using System.Collections.Generic;
using Prisarix.Platform.Licensing;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.ReportGenerator.Data;
using Prisarix.ReportGenerator.Documents;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Studio.Core;

namespace Prisarix.CAE.Report._Common;

[FullLicenseCommand]
public sealed class DocReportCreateWordCmd<T> : DocReportCommand<T>, ICommandNoActivateMainForm where T : ReportDocument
{
    private readonly IDocumentGenerator _documentGenerator;
    private readonly ICaeDocDataProvider _caeDocDataProvider;


    public DocReportCreateWordCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput,
        IDocumentGenerator documentGenerator, ICaeDocDataProvider docDataProvider, IDocReportSettingsService docReportSettings) 
        : base(caeApplication, messageBoxOutput, docReportSettings)
    {
        _documentGenerator = documentGenerator;
        _caeDocDataProvider = docDataProvider;
    }


    /// <summary>
    /// The provider gets the report object as an IStampDocument before writing. A pattern that is
    /// not a word/CAD pattern item raises an exception.
    /// </summary>
    public override void DoImpl()
    {
        _caeDocDataProvider.Document = (IStampDocument) DocumentObject;

        if (!(DocumentObject.Report.Pattern.Document is CaeWordCadPatternDocumentItem wordPattern))
            throw new Exception("Pattern does not implement interface IWordPattern!");
        var templatePath = wordPattern.GetDocTemplateFullPath(wordPattern.WordDocTemplate);

        // With custom templates turned on, the user picks a template starting from the configured
        // one. Cancelling ends the command without writing anything.
        if (_documentGenerator.UseCustomTemplate)
        {
            if (ReportDocument.SelectTemplate(templatePath, ReportDocument.FileTypeEnum.DOC, out var docxTemplate))
                templatePath = docxTemplate;
            else
                return;
        }
        // The pattern's optional CustomRowsFilter can narrow the report rows. Without it, all rows
        // are written.
        IReadOnlyList<IRow> rows = DocumentObject.Report.GetRows();
        if (wordPattern.CustomRowsFilter != null)
            rows = wordPattern.CustomRowsFilter.FilterRows(rows);

        var fileName = DocumentObject is ReportDocument ? DocumentObject.Document.Text + ".docx" : null;
        var wordData = new AcadWordWriteData {
            TemplatePath = templatePath,
            FolderName = (DocumentObject as ReportDocument)?.Document?.Directory,
            FileName = fileName,
            IsOpenDocumentAfterCreation = CaeDocumentGenerator.IsOpenDocumentAfterCreation,
            IsUserLocationSelect = CaeDocumentGenerator.IsUserLocationSelect
        };
        _documentGenerator.Write(rows, wordData, _caeDocDataProvider);
    }
}
