/*
 * Base drawing-list command for CAD. It builds a table layout from named text styles in the
 * drawing and hands it, together with the current report, to the CAD document generator.
 */
using Prisarix.Acad;
using Prisarix.Platform.Licensing;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Core;

namespace Prisarix.CAE.Report._Common;

[FullLicenseCommand]
public class CreateBaseListCommand<T> : DocReportCommand<T>, ICommandNoActivateMainForm where T : ReportDocument
{
    private readonly IAcadReportService _acadReportService;

    /// <summary>
    /// The constructor is protected, so only derived commands can create instances.
    /// </summary>
    protected CreateBaseListCommand(ICaeApplication caeApplication, IMessageBox messageBoxOutput,
        IAcadReportService acadReportService, IDocReportSettingsService docReportSettings)
        : base(caeApplication, messageBoxOutput, docReportSettings)
    {
        Guard.ThrowIf.Argument.IsNull(acadReportService, nameof(acadReportService));
        _acadReportService = acadReportService;
    }


    public override void DoImpl()
    {
        // Header and content each take both their style and their text height from the same named
        // style: DRAWINGSLIST_HEAD_STYLE and DRAWINGSLIST_CONT_STYLE.
        var wsReportTable = new WsReportTable {
            HeaderStyle = _acadReportService.GetTextStyle("DRAWINGSLIST_HEAD_STYLE"),
            HeaderHeight = _acadReportService.GetTextHeight("DRAWINGSLIST_HEAD_STYLE"),
            ContentStyle = _acadReportService.GetTextStyle("DRAWINGSLIST_CONT_STYLE"),
            ContentHeight = _acadReportService.GetTextHeight("DRAWINGSLIST_CONT_STYLE")
        };        
        CadDwgDataGenerator.GenerateCadDocument(wsReportTable, DocumentObject);
    }
}
