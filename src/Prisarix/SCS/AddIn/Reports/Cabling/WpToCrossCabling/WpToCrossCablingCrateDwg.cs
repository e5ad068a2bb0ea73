/*
 * Renders the cross cabling report document into a CAD drawing. The constructor rejects a null
 * report service. DoImpl builds a report table whose header and content text styles and heights
 * come from two named styles, then passes that table and the document object to
 * GenerateCadDocument.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.Platform.Licensing;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.SCS.Reports.Cabling;
using static Prisarix.CAE.CadDwgDataGenerator;

namespace Prisarix.SCS.AddIn.Reports.Cabling.WpToCrossCabling
{
    [FullLicenseCommand]
    internal sealed class WpToCrossCablingCrateDwg : DocReportCommand<SCS.Reports.Cabling.WpToCrossCabling>
    {
        public WpToCrossCablingCrateDwg(ICaeApplication caeApplication, IMessageBox messageBoxOutput, IAcadReportService acadReportService, 
            IDocReportSettingsService docReportSettings)
            : base(caeApplication, messageBoxOutput, docReportSettings)
        {
            Guard.ThrowIf.Argument.IsNull(acadReportService, nameof(acadReportService));
            _acadReportService = acadReportService;
        }

        private readonly IAcadReportService _acadReportService;

        public override void DoImpl()
        {
            // Each text style and its height are read under the same style name so they stay
            // matched; renaming a style means changing both of its lines.
            var table = new WsReportTable()
            {
                HeaderStyle = _acadReportService.GetTextStyle("CABEL_DICT_HEAD_STYLE"),
                HeaderHeight = _acadReportService.GetTextHeight("CABEL_DICT_HEAD_STYLE"),
                ContentStyle = _acadReportService.GetTextStyle("CABEL_DICT_CONT_STYLE"),
                ContentHeight = _acadReportService.GetTextHeight("CABEL_DICT_CONT_STYLE"),
            };
            GenerateCadDocument(table, DocumentObject);
        }
    }
}
