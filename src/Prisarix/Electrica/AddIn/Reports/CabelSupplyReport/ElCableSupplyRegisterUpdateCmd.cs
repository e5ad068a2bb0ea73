/*
 * Update command for the cable supply register report. It uses the same generic cable register
 * update base as the plain register, typed for ElCableSupplyRegisterReport, and forwards every
 * dependency unchanged.
 */
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.Electrica.AddIn.Reports.CabelReport;
using Prisarix.Platform.PlatformIfaces;

namespace Prisarix.Electrica.AddIn.Reports.CabelSupplyReport;

public sealed class ElCableSupplyRegisterUpdateCmd : ElCableRegisterUpdateCmdBase<ElCableSupplyRegisterReport>
{
    public ElCableSupplyRegisterUpdateCmd(
        ICaeApplication caeApplication,
        IMessageBox messageBoxOutput,
        IElCableRegisterService elCableRegisterService,
        IDocReportSettingsService docReportSettings)
        : base(caeApplication, messageBoxOutput, elCableRegisterService, docReportSettings)
    {
    }
}
