/*
 * Update command for the cable register report. It adds nothing of its own and passes the
 * application, message box, cable register service and report settings unchanged to the generic
 * base, typed for ElCableRegisterReport.
 */
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.Electrica.Reports;
using Prisarix.Platform.PlatformIfaces;

namespace Prisarix.Electrica.AddIn.Reports.CabelReport;

public sealed class ElCabelRegisterUpdateCmd : ElCableRegisterUpdateCmdBase<ElCableRegisterReport>
{
    public ElCabelRegisterUpdateCmd(
        ICaeApplication caeApplication,
        IMessageBox messageBoxOutput,
        IElCableRegisterService elCableRegisterService,
        IDocReportSettingsService docReportSettings)
        : base(caeApplication, messageBoxOutput, elCableRegisterService, docReportSettings)
    {
    }
}
