/*
 * Rebuilds the signal list report from the project. The root document is emptied of child
 * documents, and the sheet tree is collected once. The root sheet's records fill the root report,
 * and each nested sheet becomes a child report document saved to its own file. One builder, one
 * pattern and one file name set serve the whole tree, so every sheet draws its file name from
 * shared state.
 */
using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.ProjectEditor;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.Report.Specification.BuildingModel;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System.Collections.Immutable;
using System.IO;
namespace Prisarix.ASU.AddIn.Reports.SignalList;

public sealed class AsuSignalListUpdateCmd : DocReportCommand<AsuSignalListReport>
{
    private readonly IProjectSignalList _signalList;

    public AsuSignalListUpdateCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput, IDocReportSettingsService docReportSettings, IProjectSignalList signalList)
        : base(caeApplication, messageBoxOutput, docReportSettings)
    {
        Guard.ThrowIf.Argument.IsNull(caeApplication);
        Guard.ThrowIf.Argument.IsNull(messageBoxOutput);
        Guard.ThrowIf.Argument.IsNull(docReportSettings);
        Guard.ThrowIf.Argument.IsNull(signalList);
        _signalList = signalList;
    }

    /// <summary>
    /// Limits this command to the root document, since it recreates all child documents.
    /// </summary>
    protected override bool OnlyForRootDocument => true;

    public override void DoImpl()
    {
        IDocument document = DocumentObject.Document;
        // Documents are closed before the children are cleared, so the tree is rebuilt from
        // scratch on every update.
        CloseAllDocument(document);
        document.Children.Clear();
        SignalListSheet root = _signalList.Collect();
        // A missing pattern becomes an empty string and is still passed to the builder.
        string pattern = GetPattern() ?? string.Empty;
        DocBuilder docBuilder = new(null);
        DocumentObject.Report = docBuilder.BuildDocument(root.Records, pattern, DocumentTypeName);
        SpecificationFileNames fileNames = new();
        // Registers the root's own file name in the shared name set before any sheet takes one.
        fileNames.Take(Path.GetFileNameWithoutExtension(document.Path));
        CreateSheets(document, root.Children, docBuilder, pattern, fileNames);
        // Raised once, after all child files have been saved.
        DocumentObject.OnChange();
    }

    private void CreateSheets(IDocument parent, ImmutableArray<SignalListSheet> sheets, IDocBuilder builder, string pattern, SpecificationFileNames fileNames)
    {
        IDocumentType type = CaeApplication.Studio.DocTypes[typeof(AsuSignalListReport)];
        IDocument doc = DocumentObject.Document;
        foreach (SignalListSheet sheet in sheets)
        {
            // The path is built from the root document's path even for nested sheets, using a name
            // taken from the shared set.
            string path = SpecificationFileNames.PathOf(doc.Path, fileNames.Take(sheet.Name));
            IDocument child = CreateChild(type, parent, DocumentObject.ConfigItem);
            // Recursion comes first, so grandchildren are built and saved before their parent
            // child is saved.
            CreateSheets(child, sheet.Children, builder, pattern, fileNames);
            // Only a child whose object is a signal list report receives content; any other child
            // is saved as it is.
            if (((IObjectProvider<object>)child).Object is AsuSignalListReport report)
            {
                report.Report = builder.BuildDocument(sheet.Records, pattern, DocumentTypeName);
                report.OnChange();
            }

            // After saving, the display text is set to the file name, so ...\Cabinet 1.xml is
            // shown as Cabinet 1.
            child.SaveAs(path);
            child.Text = Path.GetFileNameWithoutExtension(path);
        }
    }
}
