/*
 * Closes the generic CreateBaseListCommand over CAE.AppliedDocsList and passes its four services
 * unchanged to the base constructor, adding no behaviour.
 */
using Prisarix.Acad;
using Prisarix.CAE.Report._Common;
using Prisarix.Platform.PlatformIfaces;

namespace Prisarix.CAE.Report.AppliedDocsList
{
    public sealed class CreateAppliedDocsListCommand : CreateBaseListCommand<CAE.AppliedDocsList>
    {
        public CreateAppliedDocsListCommand(ICaeApplication caeApplication, IMessageBox messageBoxOutput,
            IAcadReportService acadReportService, IDocReportSettingsService docReportSettings)
            : base(caeApplication, messageBoxOutput, acadReportService, docReportSettings)
        {
        }
    }
}
