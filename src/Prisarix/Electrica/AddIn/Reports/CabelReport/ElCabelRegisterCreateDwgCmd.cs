/*
 * Command that turns the current cable register report document into a CAD drawing. It reads the
 * header and content text styles and their heights from the CAD report service, packs them into a
 * table layout, and hands that layout with the report's document object to the drawing generator.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.Electrica.Reports;
using Prisarix.Platform.Licensing;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Core;

namespace Prisarix.Electrica.AddIn.Reports.CabelReport;

[FullLicenseCommand]
internal sealed class ElCabelRegisterCreateDwgCmd : DocReportCommand<ElCableRegisterReport>,
    ICommandNoActivateMainForm
{
    private readonly IAcadReportService _acadReportService;

    public ElCabelRegisterCreateDwgCmd(
        ICaeApplication caeApplication,
        IMessageBox messageBoxOutput,
        IAcadReportService acadReportService,
        IDocReportSettingsService docReportSettings)
        : base(caeApplication, messageBoxOutput, docReportSettings)
    {
        // A null service fails at construction, so DoImpl can use the field without checks.
        Guard.ThrowIf.Argument.IsNull(acadReportService, nameof(acadReportService));
        _acadReportService = acadReportService;
    }

    public override void DoImpl()
    {
        // The header takes both its style and its height from one named text style, and the
        // content does the same, so changing one constant changes both values.
        var wsReportTable = new WsReportTable
        {
            HeaderStyle = _acadReportService.GetTextStyle(ElTextStyles.CABEL_DICT_HEAD_STYLE),
            HeaderHeight = _acadReportService.GetTextHeight(ElTextStyles.CABEL_DICT_HEAD_STYLE),
            ContentStyle = _acadReportService.GetTextStyle(ElTextStyles.CABEL_DICT_CONT_STYLE),
            ContentHeight = _acadReportService.GetTextHeight(ElTextStyles.CABEL_DICT_CONT_STYLE)
        };

        CadDwgDataGenerator.GenerateCadDocument(wsReportTable, DocumentObject);
    }
}
