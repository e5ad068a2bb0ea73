/*
 * Draws a main-line cable dictionary report into the CAD document. Text styles and heights for the
 * table header and body are looked up by style name and packed into a WsReportTable. That table
 * and the current report document object are then passed to the DWG data generator. The command
 * requires a full license by attribute and does not activate the main form.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.Common.Guard;
using Prisarix.Platform.Licensing;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.SCS.Reports;
using Prisarix.Studio.Core;

namespace Prisarix.SCS.AddIn.Reports.CableDictionary.MainLineReport
{
    [FullLicenseCommand]
    internal sealed class CabelDictMainLineCreateCmd : DocReportCommand<CabelDictMainLine>,
        ICommandNoActivateMainForm
    {
        private readonly IAcadReportService _acadReportService;

        public CabelDictMainLineCreateCmd(
            ICaeApplication caeApplication,
            IMessageBox messageBoxOutput,
            IAcadReportService cadReportService,
            IDocReportSettingsService docReportSettings)
            : base(caeApplication, messageBoxOutput, docReportSettings)
        {
            Guard.ThrowIf.Argument.IsNull(cadReportService, nameof(cadReportService));

            _acadReportService = cadReportService;
        }

        public override void DoImpl()
        {
            // Header and content are resolved separately by style name, so each part of the table
            // gets its own style and its own text height.
            var headTableStyle = _acadReportService.GetTextStyle("CABEL_DICT_HEAD_STYLE");
            var headTableHeight = _acadReportService.GetTextHeight("CABEL_DICT_HEAD_STYLE");
            var contTableStyle = _acadReportService.GetTextStyle("CABEL_DICT_CONT_STYLE");
            var contTableHeight = _acadReportService.GetTextHeight("CABEL_DICT_CONT_STYLE");

            var reportTable = new WsReportTable
            {
                HeaderStyle = headTableStyle,
                HeaderHeight = headTableHeight,
                ContentStyle = contTableStyle,
                ContentHeight = contTableHeight
            };

            // DocumentObject supplies the report rows that the generator lays out with the table
            // settings built above.
            CadDwgDataGenerator.GenerateCadDocument(reportTable, DocumentObject);
        }
    }
}
