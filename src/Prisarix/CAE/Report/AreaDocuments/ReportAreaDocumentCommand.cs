/*
 * Runs an area report on the selected report document. Only for a root document, it creates and
 * loads a net, then builds and fills the area tree through subclass hooks. It passes the result to
 * ReportAreaDocumentOrchestrator. FileNotFoundException and ArgumentException are shown in an
 * error message box, and the Solution Explorer expansion state is restored in every case.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Prisarix.Common.Guard;
using Prisarix.Acad;
using Prisarix.Acad.Module;
using Prisarix.Acad.Net;
using Prisarix.CAE.Report._Common;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.WPF.TreeControl;

namespace Prisarix.CAE.Report.AreaDocuments;

public abstract class ReportAreaDocumentCommand<TReport, TRecord> : DocReportCommand<TReport>
    where TReport : ReportDocument
{
    private readonly IAcadNetFactory _netFactory;

    protected ReportAreaDocumentCommand
        (
            ICaeApplication caeApplication,
            IMessageBox messageBoxOutput,
            IDocReportSettingsService docReportSettings,
            IAcadNetFactory netFactory
        )
        : base(caeApplication, messageBoxOutput, docReportSettings)
    {
        ThrowIf.Argument.IsNull(caeApplication);
        ThrowIf.Argument.IsNull(messageBoxOutput);
        ThrowIf.Argument.IsNull(docReportSettings);
        ThrowIf.Argument.IsNull(netFactory);

        _netFactory = netFactory;
    }

    public sealed override void DoImpl()
    {
        // The Solution Explorer bar must hold a TreeControl; otherwise the command throws before
        // any work is done.
        var solutionTree = CaeApplication.Studio.Bars[@"Solution Explorer"].Control as TreeControl;
        ThrowIf.Variable.IsNull(solutionTree);

        // The expansion state is saved here because child documents are replaced during the run.
        // The finally block restores it even when creating the report fails.
        solutionTree.SaveSelectedItemsExpandState();

        try
        {
            var document = DocumentObject.Document;
            // A missing document or a non-root document leaves the command doing nothing.
            if (document is not null && document.IsRootDocument)
            {
                CreateReport(( ReportDocument )DocumentObject);
            }
        }
        catch (FileNotFoundException error)
        {
            ShowError(error);
        }
        catch (ArgumentException error)
        {
            ShowError(error);
        }
        finally
        {
            solutionTree.LoadSelectedItemsExpandState();
        }
    }

    protected abstract ReportAreaTree<TRecord> BuildAreaTree(IAcadNet net);

    /// <summary>
    /// The default passes null to Load; subclasses override this hook when the net must be loaded
    /// differently.
    /// </summary>
    protected virtual void LoadNet(IAcadNet net) =>
        net.Load(null);

    protected abstract ReportAreaDocumentSettings<TRecord> CreateSettings(ReportDocument rootReport);

    protected abstract IReadOnlyList<TRecord>? FillAreaTree
        (
            ReportAreaTree<TRecord> areaTree,
            IAcadNet net,
            ReportAreaDocumentSettings<TRecord> settings
        );

    private void CreateReport(ReportDocument rootReport)
    {
        var net = _netFactory.NewNet();
        LoadNet(net);

        var tree = BuildAreaTree(net);
        var settings = CreateSettings(rootReport);

        // When FillAreaTree returns null, the root records are collected from the tree in
        // settings.RecordOrder.
        var rootReportRecords = FillAreaTree(tree, net, settings) ?? tree.CollectRootRecords(settings.RecordOrder);
        ReportAreaDocumentOrchestrator.Orchestrate(rootReport, tree, rootReportRecords, settings);
    }

    private void ShowError(Exception error) =>
        MessageBoxOutput.Show
            (
                error.Message,
                PlatformLocalizationDictionary.AreaAnalysis_Error,
                MessageBoxButton.OK,
                MessageBoxImage.Error
            );
}
