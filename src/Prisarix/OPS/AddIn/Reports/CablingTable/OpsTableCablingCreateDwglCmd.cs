/*
 * Command that builds a CAD drawing for the cabling table report. It passes a new WsReportTable
 * and the current report document object to CadDwgDataGenerator.GenerateCadDocument. It needs a
 * full license and does not activate the main form.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.OPS.Reports;
using Prisarix.Platform.Licensing;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Core;

namespace Prisarix.OPS.AddIn.Reports.CablingTable;

[FullLicenseCommand]
internal sealed class OpsTableCablingCreateDwglCmd :
    DocReportCommand<OpsTableCablingReport>,
    ICommandNoActivateMainForm
{
    public OpsTableCablingCreateDwglCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput,
        IDocReportSettingsService docReportSettings) : base(caeApplication, messageBoxOutput, docReportSettings)
    {
    }

    public override void DoImpl()
    {
        CadDwgDataGenerator.GenerateCadDocument(new WsReportTable(), DocumentObject);
    }
}
