/*
 * Registers the interface cable journal as a document type and pairs it with the command that
 * fills it. Update hands this report and the command type to ReportUpdater. The command inherits
 * the whole rebuild from AsuCableJournalUpdateCmd and only names CableJournal.Interface as the
 * journal whose lines are collected.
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
/// DocReportView. DefaultOrder 230 sits next to the signal journal's 220.
/// </summary>
[Document(
    Name = "AsuInterfaceCableJournal",
    Text = AsuAddinLocalizationDictionary.КабельныйЖурналИнтерфейсныхЛиний,
    Category = AsuAddinLocalizationDictionary.КабельныеЖурналы,
    Description = AsuAddinLocalizationDictionary.КабельныйЖурналИнтерфейсныхЛиний,
    Icon = Images.TlbDoc_v20_ElConnects,
    IconSmall = Images.TlbDoc_v20_ElConnects,
    FileExt = ["xml"],
    FileName = "Interface cable journal.xml",
    DefaultFolder = AsuAddinLocalizationDictionary.КабельныйЖурналИнтерфейсныхЛиний,
    Serializer = typeof(DocReportSerializer<AsuInterfaceCableJournalReport>),
    Creator = typeof(DocReportCreator<AsuInterfaceCableJournalReport>),
    ViewTypes = [typeof(DocReportView)],
    DefaultDocumentApplications = [ApplicationTypeEnum.Asu],
    DefaultOrder = 230)]
public sealed class AsuInterfaceCableJournalReport : AsuCableJournalReport, IReportUpdater
{
    /// <summary>
    /// The command type given here decides which journal fills this report.
    /// </summary>
    public void Update() => ReportUpdater.UpdateReport<AsuInterfaceCableJournalReport, AsuInterfaceCableJournalUpdateCmd>(this);
}

public sealed class AsuInterfaceCableJournalUpdateCmd(
    [Argument(typeof(ICaeApplication))] ICaeApplication caeApplication,
    [Argument(typeof(IMessageBox))] IMessageBox messageBoxOutput,
    [Argument(typeof(IDocReportSettingsService))] IDocReportSettingsService docReportSettings,
    [Argument(typeof(IProjectCableJournals))] IProjectCableJournals journals)
    : AsuCableJournalUpdateCmd<AsuInterfaceCableJournalReport>(caeApplication, messageBoxOutput, docReportSettings, journals)
{
    /// <summary>
    /// Only lines whose head journal equals CableJournal.Interface reach this report's sheets.
    /// </summary>
    public override CableJournal Journal => CableJournal.Interface;
}
