/*
 * Report command that writes the working drawings list table to table_register.dwg inside the
 * report document's base folder, delegating all drawing to the injected table creator.
 */
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.Report.ModelSpaceTables;
using static Prisarix.OS;
using Prisarix.Platform.PlatformIfaces;

namespace Prisarix.CAE.Report.WorkingDrawingsList;

public sealed class DrawingListInDocumentCreator : DocReportCommand<CAE.WorkingDrawingsList>
{
    private readonly IReportTableCreator _tableCreator;

    public DrawingListInDocumentCreator(
        ICaeApplication caeApplication,
        IMessageBox messageBoxOutput,
        IDocReportSettingsService docReportSettings,
        IReportTableCreator tableCreator) : base(caeApplication, messageBoxOutput, docReportSettings)
    {
        // Checking here means DoImpl never runs with a null creator.
        Guard.ThrowIf.Argument.IsNull(tableCreator);
        _tableCreator = tableCreator;
    }

    public override void DoImpl()
    {
        // DocumentObject must already be assigned, as ReportUpdater does, before this runs.
        var outTable = PathCombiner.Combine(DocumentObject.GetBaseFolder(), "table_register.dwg");
        _tableCreator.DrawTable(DocumentObject, outTable);
    }
}
