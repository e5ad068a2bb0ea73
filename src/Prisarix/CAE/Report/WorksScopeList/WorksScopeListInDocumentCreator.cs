/*
 * Report command that writes the works scope list table to works_register_table.dwg in the
 * report's base folder, delegating the drawing to the injected table creator.
 */
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.Report.ModelSpaceTables;
using static Prisarix.OS;
using Prisarix.Platform.PlatformIfaces;

namespace Prisarix.CAE.Report.WorksScopeList;

public sealed class WorksScopeListInDocumentCreator : DocReportCommand<WorksScopeList>
{
    private readonly IReportTableCreator _tableCreator;

    public WorksScopeListInDocumentCreator(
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
        var outTable = PathCombiner.Combine(DocumentObject.GetBaseFolder(), "works_register_table.dwg");
        _tableCreator.DrawTable(DocumentObject, outTable);
    }
}
