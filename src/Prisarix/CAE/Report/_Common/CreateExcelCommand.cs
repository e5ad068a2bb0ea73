/*
 * Exports the active report to an .xlsx workbook. Sheets are generated from the report document.
 * The file name comes from the document text and the folder from the document directory.
 * Open-after-creation and location-choice flags come from CaeDocumentGenerator.
 */
using Prisarix.Platform.Licensing;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.ReportGenerator.Data;
using Prisarix.ReportGenerator.Documents;
using Prisarix.ReportGenerator.Excel;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Core;

namespace Prisarix.CAE.Report._Common;

[FullLicenseCommand]

public class CreateExcelCommand<T> : DocReportCommand<T>, ICommandNoActivateMainForm where T : ReportDocument
{
    public CreateExcelCommand(ICaeApplication caeApplication, IMessageBox messageBoxOutput, IDocReportSettingsService docReportSettings) 
        : base(caeApplication, messageBoxOutput, docReportSettings)
    {
    }


    public override void DoImpl()
    {
        // DocumentObject is already typed as T, so this is a null check. The export is skipped
        // when the active document has no matching report object.
        var excelProperty = DocumentObject as T;
        if (excelProperty == null) {
            return;
        }
        var itemsGeneratorForExcel = new ExcelSheetGeneratorForDocument();
        var excelSheets = itemsGeneratorForExcel.GetExcelSheets(DocumentObject);
        
        var excelOutput = new ExcelOutput();
        // Example: a document titled "Spec" gives "Spec.xlsx".
        var fileName = DocumentObject is ReportDocument ? DocumentObject.Document.Text + ".xlsx" : null;
        var writeData = new AcadTableWriteData {
            FolderName = (DocumentObject as ReportDocument)?.Document?.Directory,
            IsOpenDocumentAfterCreation = CaeDocumentGenerator.IsOpenDocumentAfterCreation,
            IsUserLocationSelect = CaeDocumentGenerator.IsUserLocationSelect,
            FileName = fileName
        };
        excelOutput.CreateDocument(excelSheets, writeData);
    }
}
