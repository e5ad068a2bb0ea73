/*
 * Produces the CAD drawing for this cable dictionary report. DoImpl reads a header and a content
 * text style and their heights from the report service under two fixed keys, places them in a
 * WsReportTable, and passes that with the current document object to
 * CadDwgDataGenerator.GenerateCadDocument.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.Common.Guard;
using Prisarix.Platform.Licensing;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Core;

namespace Prisarix.SCS.AddIn.Reports.CableDictionary.WpToShellReport;

[FullLicenseCommand]
internal sealed class CabelDictWpToShellCreateCmd : DocReportCommand<Prisarix.SCS.Reports.CabelDictWpToShell>,
    ICommandNoActivateMainForm
{
    private readonly IAcadReportService _acadReportService;

    public CabelDictWpToShellCreateCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput,
        IAcadReportService cadReportService, IDocReportSettingsService docReportSettings)
        : base(caeApplication, messageBoxOutput, docReportSettings)
    {
        // A null report service throws here, which spares DoImpl a null check.
        ThrowIf.Argument.IsNull(cadReportService, nameof(cadReportService));
        _acadReportService = cadReportService;
    }

    public override void DoImpl()
    {
        // Both keys are read again on each run, so a style changed in the service between runs is
        // picked up.
        var reportDescriptorTable =
            new WsReportTable
            {
                HeaderStyle = _acadReportService.GetTextStyle("CABEL_DICT_HEAD_STYLE"),
                HeaderHeight = _acadReportService.GetTextHeight("CABEL_DICT_HEAD_STYLE"),
                ContentStyle = _acadReportService.GetTextStyle("CABEL_DICT_CONT_STYLE"),
                ContentHeight = _acadReportService.GetTextHeight("CABEL_DICT_CONT_STYLE")
            };

        CadDwgDataGenerator.GenerateCadDocument(reportDescriptorTable, DocumentObject);
    }
}
