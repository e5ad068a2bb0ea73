/*
 * Rebuilds the child documents of a root report document from an area tree. Existing children are
 * closed and removed first. ReportAreaDocumentPlanner then returns an ordered plan. Each plan item
 * becomes a report document built from its node's records, attached under the root or under an
 * earlier planned document, and saved in the root file's directory. Last, the root report is
 * rebuilt from the root records.
 */
using System.Collections.Generic;
using System.IO;
using Prisarix.Common.Guard;
using Prisarix.Studio.Solution;
using System.Linq;

namespace Prisarix.CAE.Report.AreaDocuments;

public static class ReportAreaDocumentOrchestrator
{
    public static void Orchestrate<TRecord>
        (
            ReportDocument rootReport,
            ReportAreaTree<TRecord> tree,
            IReadOnlyList<TRecord> rootReportRecords,
            ReportAreaDocumentSettings<TRecord> settings
        )
    {
        ThrowIf.Argument.IsNull(rootReport);
        ThrowIf.Argument.IsNull(tree);
        ThrowIf.Argument.IsNull(rootReportRecords);
        ThrowIf.Argument.IsNull(settings);

        // Directory, extension, document type and config all come from the root document; a null
        // directory, type or config throws before anything is removed.
        var fileSettings = CreateFileSettings(rootReport);

        // Дочерние документы области создаются каждый раз заново: прежние
        // закрываются и удаляются, чтобы повторный запуск команды
        // не удваивал документы области
        CloseAndRemoveChildDocuments(fileSettings.RootDocument);
        CreateNodeDocuments(tree, fileSettings, settings);

        // The root report is replaced only after every child document has been created and saved.
        rootReport.Report = settings.Factory.BuildRootReport(rootReportRecords);
        rootReport.OnChange();
    }

    private static void CreateNodeDocuments<TRecord>
        (
            ReportAreaTree<TRecord> tree,
            DocumentFileSettings fileSettings,
            ReportAreaDocumentSettings<TRecord> settings
        )
    {
        var planItems = ReportAreaDocumentPlanner.Plan
            (
                tree.GetDocumentRoots(),
                settings.Naming,
                fileSettings.Extension,
                settings.Scope
            );

        var documents = new List<IDocument>( capacity: planItems.Count );
        foreach (var planItem in planItems)
        {
            // ParentIndex is a position in the documents list, which follows plan order, so a
            // parent must be planned before its children. For example, with items [A, B with
            // parent 0], B is added under A; a null index puts the document directly under the
            // root.
            var parentDocument = planItem.ParentIndex is int parentIndex
                ? documents[parentIndex]
                : fileSettings.RootDocument;

            var document = CreateChildDocument(parentDocument, fileSettings, tree, settings, planItem.Node);

            document.Text = planItem.Text;
            // The file path is the root file's directory combined with the planned file name.
            document.SaveAs(Prisarix.OS.PathCombiner.Combine(fileSettings.Directory, planItem.FileName));

            // The document is added even though no later lookup needs it, so that list positions
            // keep matching plan positions for ParentIndex.
            documents.Add(document);
        }
    }

    private static IDocument CreateChildDocument<TRecord>
        (
            IDocument parentDocument,
            DocumentFileSettings fileSettings,
            ReportAreaTree<TRecord> tree,
            ReportAreaDocumentSettings<TRecord> settings,
            ReportAreaNode<TRecord> node
        )
    {
        var document = ( IDocument )fileSettings.DocType.Create();
        ThrowIf.Variable.IsNull(document);

        document.Create();
        // The document is attached to its parent before its report is set.
        parentDocument.Children.Add(document);

        var reportDocument = document.Object as ReportDocument;
        ThrowIf.Variable.IsNull(reportDocument);

        reportDocument.ConfigItem = fileSettings.Config.Copy();
        // The child's report holds only the records collected for its node, in
        // settings.RecordOrder.
        reportDocument.Report = settings.Factory.BuildReport(tree.CollectNodeRecords(node, settings.RecordOrder));
        reportDocument.OnChange();

        return document;
    }

    private static void CloseAndRemoveChildDocuments(IDocument rootDocument)
    {
        // Close is called only on children that are IDocument, but Clear then removes every child.
        foreach (var rule in rootDocument.Children.OfType<IDocument>())
        {
            rule.Close();
        }

        rootDocument.Children.Clear();
    }

    private static DocumentFileSettings CreateFileSettings(ReportDocument rootReport)
    {
        var rootDocument = rootReport.Document;
        ThrowIf.Variable.IsNull(rootDocument);

        var docType = rootDocument.DocType;
        ThrowIf.Variable.IsNull(docType);

        var config = rootReport.ConfigItem;
        ThrowIf.Variable.IsNull(config);

        var directory = Path.GetDirectoryName(rootDocument.Path);
        ThrowIf.Variable.IsNull(directory);

        return new(rootDocument, docType, config, directory, Path.GetExtension(rootDocument.Path));
    }

    private sealed record DocumentFileSettings
    (
        IDocument RootDocument,
        IDocumentType DocType,
        Config Config,
        string Directory,
        string Extension
    );
}
