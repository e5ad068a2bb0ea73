/*
 * Generates a CAD drawing for a specification document. When the command runs, it reads a text
 * style and height for the header and for the content from the report service. It then passes
 * them, together with the current document object, to the drawing generator.
 */
using Prisarix.Acad;
using Prisarix.CAE.Report._Common;
using Prisarix.Platform;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Platform.Licensing;
using Prisarix.Studio;
using Prisarix.Studio.Core;
using Prisarix.Studio.UI;

namespace Prisarix.CAE.Report.Specification;

[FullLicenseCommand]
public sealed class CreateSpecificationDwgCommand :
    DocReportCommand<CAE.Specification>,
    ICommandNoActivateMainForm
{
    private readonly IAcadReportService _acadReportService;

    public CreateSpecificationDwgCommand(ICaeApplication caeApplication,
        IMessageBox messageBoxOutput,
        IAcadReportService acadReportService,
        IDocReportSettingsService docReportSettings)
        : base(caeApplication, messageBoxOutput, docReportSettings)
    {
        // Rejects a null service at construction, so DoImpl can use the field without further
        // checks.
        Guard.ThrowIf.Argument.IsNull(acadReportService, nameof(acadReportService));
        _acadReportService = acadReportService;
    }

    public override void DoImpl()
    {
        // Header and content each take their style and height under the same style name, so one
        // name configures both values of a row kind.
        CadDwgDataGenerator.GenerateCadDocument(
            new WsReportTable
            {
                HeaderStyle = _acadReportService.GetTextStyle("EQUIP_HEAD_STYLE"),
                HeaderHeight = _acadReportService.GetTextHeight("EQUIP_HEAD_STYLE"),
                ContentStyle = _acadReportService.GetTextStyle("EQUIP_CONT_STYLE"),
                ContentHeight = _acadReportService.GetTextHeight("EQUIP_CONT_STYLE")
            }, DocumentObject);
    }
}
