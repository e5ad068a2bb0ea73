/*
 * Exports the current report document to a CAD drawing by passing a new WsReportTable generator
 * and the document to CadDwgDataGenerator.GenerateCadDocument.
 */
#nullable enable
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Report;
using Prisarix.CAE.Report._Common;
using Prisarix.OPS.Reports;
using Prisarix.Platform.Licensing;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Core;

namespace Prisarix.OPS.AddIn.Reports.AddressTable;

[FullLicenseCommand]
public sealed class OpsAddressTableCreateDwgCmd : DocReportCommand<OpsAddressTableReport>,
    ICommandNoActivateMainForm
{
    /// <summary>
    /// Only forwards its dependencies to the base command and keeps no state of its own.
    /// </summary>
    public OpsAddressTableCreateDwgCmd(
        ICaeApplication caeApplication,
        IMessageBox messageBoxOutput,
        IDocReportSettingsService docReportSettings)
        : base(caeApplication, messageBoxOutput, docReportSettings)
    {
    }

    public override void DoImpl()
    {
        // A new generator is created on every run, so no table data carries over between
        // invocations.
        var dataGenerator = new WsReportTable();
        // The cast assumes DocumentObject is a ReportDocument; any other type throws
        // InvalidCastException.
        CadDwgDataGenerator.GenerateCadDocument(dataGenerator, (ReportDocument)DocumentObject);
    }
}
