/*
 * Registers the signal cable journal as a document type and pairs it with the command that fills
 * it. Update hands this report and the command type to ReportUpdater. The command inherits the
 * whole rebuild from AsuCableJournalUpdateCmd and only names CableJournal.Signal as the journal
 * whose lines are collected.
 */
using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.CAE;
using Prisarix.CAE.Report;
using Prisarix.CAE.Report._Common;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio;
using Prisarix.Studio.Attributes;
using Images = Prisarix.Studio.Images;

namespace Prisarix.ASU.AddIn.Reports.CableJournals;

/// <summary>
/// Saved as XML through DocReportSerializer, created by DocReportCreator and shown in
/// DocReportView. DefaultOrder 220 sits next to the interface journal's 230.
/// </summary>
[Document(
    Name = "AsuSignalCableJournal",
    Text = AsuAddinLocalizationDictionary.КабельныйЖурналСигнальныхЛиний,
    Category = AsuAddinLocalizationDictionary.КабельныеЖурналы,
    Description = AsuAddinLocalizationDictionary.КабельныйЖурналСигнальныхЛиний,
    Icon = Images.TlbDoc_v20_ElConnects,
    IconSmall = Images.TlbDoc_v20_ElConnects,
    FileExt = ["xml"],
    FileName = "Signal cable journal.xml",
    DefaultFolder = AsuAddinLocalizationDictionary.КабельныйЖурналСигнальныхЛиний,
    Serializer = typeof(DocReportSerializer<AsuSignalCableJournalReport>),
    Creator = typeof(DocReportCreator<AsuSignalCableJournalReport>),
    ViewTypes = [typeof(DocReportView)],
    DefaultDocumentApplications = [ApplicationTypeEnum.Asu],
    DefaultOrder = 220)]
public sealed class AsuSignalCableJournalReport : AsuCableJournalReport, IReportUpdater
{
    /// <summary>
    /// The command type given here decides which journal fills this report.
    /// </summary>
    public void Update() => ReportUpdater.UpdateReport<AsuSignalCableJournalReport, AsuSignalCableJournalUpdateCmd>(this);
}

public sealed class AsuSignalCableJournalUpdateCmd(
    [Argument(typeof(ICaeApplication))] ICaeApplication caeApplication,
    [Argument(typeof(IMessageBox))] IMessageBox messageBoxOutput,
    [Argument(typeof(IDocReportSettingsService))] IDocReportSettingsService docReportSettings,
    [Argument(typeof(IProjectCableJournals))] IProjectCableJournals journals)
    : AsuCableJournalUpdateCmd<AsuSignalCableJournalReport>(caeApplication, messageBoxOutput, docReportSettings, journals)
{
    /// <summary>
    /// Only lines whose head journal equals CableJournal.Signal reach this report's sheets.
    /// </summary>
    public override CableJournal Journal => CableJournal.Signal;
}
