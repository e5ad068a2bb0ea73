/*
 * Produces the CAD drawing for this cable dictionary report. DoImpl reads a header and a content
 * text style, each with its text height, from the report service under two fixed style keys. It
 * packs the four values into a WsReportTable and hands that, together with the current document
 * object, to CadDwgDataGenerator.GenerateCadDocument.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.Common.Guard;
using Prisarix.Platform.Licensing;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Core;

namespace Prisarix.SCS.AddIn.Reports.CableDictionary.WpToCrossReport;

[FullLicenseCommand]
internal sealed class CabelDictWpToCrossCreateCmd : DocReportCommand<Prisarix.SCS.Reports.CabelDictWpToCross>,
    ICommandNoActivateMainForm
{
    private readonly IAcadReportService _acadReportService;

    public CabelDictWpToCrossCreateCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput,
        IAcadReportService caReportService, IDocReportSettingsService docReportSettings)
        : base(caeApplication, messageBoxOutput, docReportSettings)
    {
        // A null report service is rejected when the command is built, so DoImpl can use the field
        // without checking it.
        ThrowIf.Argument.IsNull(caReportService, nameof(caReportService));
        _acadReportService = caReportService;
    }

    public override void DoImpl()
    {
        // Style and height are queried separately for each key, which makes four calls to the
        // service on every run.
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
