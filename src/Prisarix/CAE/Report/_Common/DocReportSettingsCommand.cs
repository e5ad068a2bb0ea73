/*
 * Command that opens the template settings for the active report through the settings service. The
 * refresh message is enabled.
 */
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.DocCore;

namespace Prisarix.CAE.Report._Common;

public sealed class DocReportSettingsCommand<T> : DocReportCommand<T> where T : ReportDocument
{
    private readonly IDocReportSettingsService _docReportSettingsService;


    public DocReportSettingsCommand(ICaeApplication caeApplication,
        IDocReportSettingsService docReportSettingsService, IMessageBox messageBoxOutput)
        : base(caeApplication, messageBoxOutput, docReportSettingsService)
    {
        Guard.ThrowIf.Argument.IsNull(docReportSettingsService, nameof(docReportSettingsService));
        _docReportSettingsService = docReportSettingsService;
    }


    /// <see cref="DocReportCommand{T}.Supported"/>
    public override bool Supported
    {
        get {
            if (!base.Supported)
                return false;
            return true;
        }
    }


    /// <see cref="DocReportCommand{T}.Do"/>
    public override void Do()
    {
        Document = GetDocument();
        DocumentObject = GetDocumentObject();
        DoImpl();
    }


    /// <see cref="DocReportCommand{T}.DoImpl"/>
    public override void DoImpl()
    {
        _docReportSettingsService.SetupDocument(Document, DocumentObject, true);
    }
}
