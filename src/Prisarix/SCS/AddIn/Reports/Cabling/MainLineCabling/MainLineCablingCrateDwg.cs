/*
 * Produces the CAD drawing for the main-line cabling report. DoImpl reads header and content text
 * styles and heights from the report service under the same two keys the cable dictionary drawings
 * use. It places them in a WsReportTable and passes that, with the current document object, to
 * CadDwgDataGenerator.GenerateCadDocument.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.Platform.Licensing;
using Prisarix.Platform.PlatformIfaces;

namespace Prisarix.SCS.AddIn.Reports.Cabling.MainLineCabling;

[FullLicenseCommand]
internal sealed class MainLineCablingCrateDwg : DocReportCommand<Prisarix.SCS.Reports.Cabling.MainLineCabling>
{
    private readonly IAcadReportService _acadReportService;

    public MainLineCablingCrateDwg(ICaeApplication caeApplication, IMessageBox messageBoxOutput,
        IAcadReportService cadReportService, IDocReportSettingsService docReportSettings)
        : base(caeApplication, messageBoxOutput, docReportSettings)
        => _acadReportService = cadReportService;

    /// <summary>
    /// Each key is queried twice, once for its style and once for its height.
    /// </summary>
    public override void DoImpl()
    {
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
