/*
 * Rebuilds the cable register report. It collects records from the register service, drops the
 * record kinds the document's toggles exclude, and can merge group-cable records by feeder. It
 * then builds the root report and one child document per board name, each saved next to the root
 * file. CreateChild and FillDocument are the steps that make and fill each child.
 * ShowGroupAllRegions ties the visibility of the group-all-regions option to the group-cable
 * toggle, and DoImpl reads GroupAllRegions only in that same case.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.Electrica.Reports;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db;
using static Prisarix.OS;
using Prisarix.Platform;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Utils.IO;

namespace Prisarix.Electrica.AddIn.Reports.CabelReport;

/// <summary>
/// T is both the document type and the source of the filter settings, so DocumentObject provides
/// both the toggles and the Report property.
/// </summary>
public class ElCableRegisterUpdateCmdBase<T> : DocReportCommand<T> where T : ReportDocument, IElCableRegisterReport
{
    public ElCableRegisterUpdateCmdBase(ICaeApplication caeApplication, IMessageBox messageBoxOutput,
        IElCableRegisterService elCableRegisterService, IDocReportSettingsService docReportSettings) : base(
        caeApplication, messageBoxOutput, docReportSettings)
    {
        Guard.ThrowIf.Argument.IsNull(elCableRegisterService, nameof(elCableRegisterService));
        _elCableRegisterService = elCableRegisterService;
    }

    private readonly IElCableRegisterService _elCableRegisterService;

    protected override bool OnlyForRootDocument => true;

    public override void DoImpl()
    {
        if (DocumentObject.Document.Parent is IDocument)
        {
            //После упаковки и перекомпиляции проект раздваивается и работа идёт с тем, в котором лежит док. 
            //Из-за чего отчет считается несколько раз
            return;
        }

        // The registered type for T is used later to create the per-board child documents.
        var docType = CaeApplication.Studio.DocTypes[typeof(T)];
        Guard.ThrowIf.Variable.IsNull(docType, nameof(docType));
        // Closing and clearing the existing children before regenerating keeps board documents
        // from an earlier run from piling up.
        CloseAllDocument(DocumentObject.Document);
        var rootDoc = DocumentObject;
        rootDoc.Document.Children.Clear();

        // The root path supplies both the folder and the file extension for the child files.
        var docPath = (DocumentObject as ReportDocument)?.Document.Path;
        Guard.ThrowIf.Variable.IsNull(docPath, nameof(docPath));

        var showCableSupports = DocumentObject.ShowCableSupports;
        var aggregateSameCabelSupports = DocumentObject.AggregateSameCabelSupports;

        // The returned list is changed in place by the RemoveAll and AddRange calls below.
        var records =
            _elCableRegisterService.BuildCableRegister(showCableSupports, aggregateSameCabelSupports);

        if (!DocumentObject.ShowSupplyAndPowerCables)
        {
            records.RemoveAll(rec => rec is ElPowerDicRecord);
        }

        if (!DocumentObject.ShowControCables)
        {
            records.RemoveAll(rec => rec is ElPowerControlDicRecord);
        }

        if (!DocumentObject.ShowGroupCables)
        {
            records.RemoveAll(rec => rec is ElGroupDicRecord);
        }
        else
        {
            // Group records are bucketed by SchemaWire.WireFider, and each bucket becomes one
            // ElGroupDicRecordGroup. For example, three records with feeder A and two with feeder
            // B become two group entries. The originals are removed and the groups are appended at
            // the end.
            if (DocumentObject.GroupAllRegions)
            {
                var groups = new List<ElGroupDicRecordGroup>();
                foreach (var group in records.OfType<ElGroupDicRecord>().GroupBy(e => e.SchemaWire.WireFider))
                {
                    var groupDesc = new ElGroupDicRecordGroup(group.ToList(), aggregateSameCabelSupports);
                    groups.Add(groupDesc);
                }

                records.RemoveAll(rec => rec is ElGroupDicRecord);
                records.AddRange(groups);
            }
        }


        var template = GetPattern();
        var docBuilder = new Studio.DocCore.DocBuilder();
        DocumentObject.Report = docBuilder.BuildDocument(records, template, DocumentTypeName);
        //Формирование доков по шкафам
        foreach (var shellGroup in records.GroupBy(x => string.IsNullOrEmpty(x.ShellName) ? "X" : x.ShellName))
        {
            Guard.ThrowIf.Variable.IsNull(shellGroup, nameof(shellGroup));
            var doc = CreateChild(docType, rootDoc.Document, rootDoc);
            var docName = IO.GetValidFileName(shellGroup.Key);
            // If GetDirectoryName returns null, the child file is placed relative to an empty
            // folder. For a root "out/reg.rep", shell Board1 gives "out/Board1.rep".
            var path = PathCombiner.Combine(System.IO.Path.GetDirectoryName(docPath) ?? string.Empty,
                docName + System.IO.Path.GetExtension(docPath));
            FillDocument(doc, shellGroup.ToList());
            doc.SaveAs(path);
            // Text is set after SaveAs, so the displayed name matches the sanitized file name.
            doc.Text = docName;
        }

        // Raised once, after all children are built and saved.
        DocumentObject.OnChange();
    }

    /// <summary>
    /// Creates a child document and attaches it under the given parent. It copies the root's
    /// ConfigItem so that the child shares the root's configuration.
    /// </summary>
    private IDocument CreateChild(IItemType type, IItemComposite document, ReportDocument rootDoc)
    {
        var report = (IDocument)type.Create();
        report.Create();
        document.Children.Add(report);
        ((ReportDocument)report.Object).ConfigItem = rootDoc.ConfigItem;
        return report;
    }

    /// <summary>
    /// If the child's object is not a T, the document stays unfilled and no error is raised.
    /// </summary>
    private void FillDocument(IDocument report, List<ElCableDicRecordBase> records)
    {
        if (report.Object is not T castDoc)
        {
            return;
        }

        castDoc.Report =
            new Studio.DocCore.DocBuilder().BuildDocument(records, GetPattern(), DocumentTypeName);
    }
}

public sealed class ShowGroupAllRegions : IFilterPropertyProvider
{
    private readonly ElCableRegisterReport _elCableRegisterReport;

    public ShowGroupAllRegions(ElCableRegisterReport elCableRegisterReport)
    {
        Guard.ThrowIf.Argument.IsNull(elCableRegisterReport, nameof(elCableRegisterReport));
        _elCableRegisterReport = elCableRegisterReport;
    }

    /// <summary>
    /// The option is visible only while group cables are shown.
    /// </summary>
    public bool Visible => _elCableRegisterReport.ShowGroupCables;
}
