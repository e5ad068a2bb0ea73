/*
 * Rebuilds the sound alarm report when its command runs. A report whose document sits under
 * another document is skipped. Otherwise documents are closed, the report's children are cleared,
 * a fresh net is loaded and turned into room records, and a new report is built from those records
 * and the pattern. A missing file or a bad argument during the rebuild is shown to the user as an
 * error message instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.OPS.Reports;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Solution;
using Prisarix.Utils;

namespace Prisarix.OPS.AddIn.Reports.SoundAlarm;

public sealed class OpsSoundAlarmUpdateCmd : DocReportCommand<OpsSoundAlarmReport>
{
    private readonly IAcadNetFactory _netFactory;

    public OpsSoundAlarmUpdateCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput,
        IDocReportSettingsService docReportSettings, IAcadNetFactory netFactory) : base(caeApplication,
        messageBoxOutput, docReportSettings)
    {
        Guard.ThrowIf.Argument.IsNull(netFactory);

        _netFactory = netFactory;
    }

    public override void DoImpl()
    {
        // Nested reports are left untouched; the rebuild runs only when the document's parent is
        // not an IDocument.
        if (DocumentObject.Document.Parent is IDocument)
        {
            return;
        }

        var reportDescription = DocumentObject;

        try
        {
            FillChildren(reportDescription);
        }
        catch (FileNotFoundException ex)
        {
            MessageBoxOutput.Show(ex.Message, PlatformLocalizationDictionary.PatternSvc, MessageBoxButton.Ok,
                MessageBoxImage.Error);
        }
        catch (ArgumentException ex)
        {
            MessageBoxOutput.Show(ex.Message, PlatformLocalizationDictionary.PatternSvc, MessageBoxButton.Ok,
                MessageBoxImage.Error);
        }
    }

    private void FillChildren(ReportDocument rootReport)
    {
        CloseAllDocument(DocumentObject.Document);

        CreateBuildingReport(rootReport);
    }

    private void CreateBuildingReport(ReportDocument rootReport)
    {
        rootReport.Document.Children.Clear();
        var records = GetRecords();
        var builder = new DocBuilder();
        rootReport.Report = builder.BuildDocument(records, GetPattern(), DocumentTypeName);
        // Called after Report is replaced, so change handlers see the newly built report rather
        // than the old one.
        rootReport.OnChange();
    }

    private List<OpsSoundAlarmRoomRecord> GetRecords()
    {
        var net = _netFactory.NewNet();
        // A new net is created and loaded on every call, so the records reflect the model at the
        // moment the command runs.
        net.Load(typeFilter: null);

        return OpsSoundReportService.GetRecords(net);
    }
}
