/*
 * Rebuilds a cable journal report and its tree of child sheet documents from the project. DoImpl
 * clears the root document's children and gets the sheet tree of the journal a subclass names. It
 * builds the root report from the top sheet's records, and then CreateSheets walks the tree
 * recursively, creating, filling and saving one child document per sheet. One Writing value
 * carries the builder, pattern and file-name set through every level.
 */
using System.Collections.Immutable;
using System.IO;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.Report.Specification.BuildingModel;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.AddIn.Reports.CableJournals;

public abstract class AsuCableJournalUpdateCmd<TReport>(
    [Argument(typeof(ICaeApplication))] ICaeApplication caeApplication,
    [Argument(typeof(IMessageBox))] IMessageBox messageBoxOutput,
    [Argument(typeof(IDocReportSettingsService))] IDocReportSettingsService docReportSettings,
    [Argument(typeof(IProjectCableJournals))] IProjectCableJournals journals)
    : DocReportCommand<TReport>(caeApplication, messageBoxOutput, docReportSettings)
    where TReport : AsuCableJournalReport
{
    /// <summary>
    /// Source of the sheet tree; Collect is called once per update with the journal named by
    /// Journal.
    /// </summary>
    private readonly IProjectCableJournals _journals = journals;

    protected sealed override bool OnlyForRootDocument => true;

    public sealed override void DoImpl()
    {
        var document = DocumentObject.Document;
        // Existing child documents are closed and dropped before new ones are made, so each update
        // starts from an empty child tree.
        CloseAllDocument(document);
        document.Children.Clear();
        var sheet = _journals.Collect(Journal);
        // A missing pattern becomes an empty string, and that same pattern is used for the root
        // and for every sheet.
        var writing = new Writing(new DocBuilder(), GetPattern() ?? string.Empty, new SpecificationFileNames());
        DocumentObject.Report = writing.Builder.BuildDocument(sheet.Records, writing.Pattern, DocumentTypeName);
        // The root's own file name goes through the same SpecificationFileNames instance before
        // any sheet name does.
        writing.FileNames.Take(Path.GetFileNameWithoutExtension(document.Path));
        CreateSheets(document, sheet.Children, writing);
        DocumentObject.OnChange();
    }

    public abstract CableJournal Journal { get; }

    private void CreateSheets(IDocument parent, ImmutableArray<CableJournalSheet> sheets, Writing writing)
    {
        var documentType = CaeApplication.Studio.DocTypes[typeof(TReport)];
        var childDocument = DocumentObject.Document;
        foreach (var sheet in sheets)
        {
            // The path is built from the root document's path at every depth, not from the
            // parent's path. Each sheet's name is taken before its children recurse, so names are
            // taken in pre-order.
            var path = SpecificationFileNames.PathOf(childDocument.Path, writing.FileNames.Take(sheet.Name));
            var document = CreateChild(documentType, parent, DocumentObject.ConfigItem);
            // A sheet's children are created and saved before this document gets its report and is
            // saved itself.
            CreateSheets(document, sheet.Children, writing);
            if (document.Object is TReport report)
            {
                report.Report = writing.Builder.BuildDocument(sheet.Records, writing.Pattern, DocumentTypeName);
                report.OnChange();
            }
            document.SaveAs(path);
            document.Text = Path.GetFileNameWithoutExtension(path);
        }
    }

    /// <summary>
    /// Bundles the builder, pattern and file names so that every recursive CreateSheets call shares
    /// one instance of each.
    /// </summary>
    private sealed record Writing(
        [Argument(typeof(DocBuilder))] DocBuilder Builder,
        [Argument(typeof(string))] string Pattern,
        [Argument(typeof(SpecificationFileNames))] SpecificationFileNames FileNames);
}
