/*
 * Shared base for report commands that act on the active studio document. Supported needs the
 * active document's object to be a T and, when OnlyForRootDocument is set, a root document. Do
 * takes the active document and its object, validates the report pattern, and only then runs the
 * derived DoImpl. A pattern that fails validation leads to a prompt to open the template settings.
 * A DirectoryNotFoundException from DoImpl becomes an error message naming the document.
 */
using System.IO;
using System.Linq;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Core;
using Prisarix.CAE.Localization;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.Report._Common;

public abstract class DocReportCommand<T> : ICommand where T : ReportDocument
{
    protected readonly ICaeApplication CaeApplication;
    protected readonly IMessageBox MessageBoxOutput;
    private readonly IDocReportSettingsService _docReportSettings;


    public abstract void DoImpl();


    protected DocReportCommand(ICaeApplication caeApplication, IMessageBox messageBoxOutput,
        IDocReportSettingsService docReportSettings)
    {
        Guard.ThrowIf.Argument.IsNull(docReportSettings, nameof(docReportSettings));
        Guard.ThrowIf.Argument.IsNull(caeApplication, nameof(caeApplication));
        Guard.ThrowIf.Argument.IsNull(messageBoxOutput, nameof(messageBoxOutput));

        CaeApplication = caeApplication;
        MessageBoxOutput = messageBoxOutput;
        _docReportSettings = docReportSettings;
    }

    /// <see cref="ICommand.Supported"/>
    public virtual bool Supported => GetDocumentObject() != null && (!OnlyForRootDocument || IsCurrentDocumentRoot);

    /// <see cref="ICommand.IsVisible"/>
    public virtual bool IsVisible => true;

    /// <see cref="ICommand.Enabled"/>
    public virtual bool Enabled => Supported;

    protected virtual bool OnlyForRootDocument => false;


    /// <summary>
    /// This is false when the object is missing or has no document. Otherwise the object's own
    /// IsRootDocument flag decides.
    /// </summary>
    private bool IsCurrentDocumentRoot
    {
        get {
            var docObj = GetDocumentObject();
            if ((docObj as ReportDocument)?.Document == null) {
                return false;
            }

            return docObj.IsRootDocument;
        }
    }

    /// <summary>
    /// Returns the active report object only while Enabled is true, otherwise null. Assignments are
    /// ignored.
    /// </summary>
    public virtual object Target {
        get => Enabled ? ((IObjectProvider<object>) CaeApplication.Studio.ActiveDocument).Object as T : default;
        set { }
    }

    protected IDocument GetDocument()
    {
        return CaeApplication.Studio.ActiveDocument;
    }

    /// <summary>
    /// The result is null when no document is active or when its object is not a T.
    /// </summary>
    protected T GetDocumentObject()
    {
        if (GetDocument() == null)
            return default;
        return ((IObjectProvider<object>) GetDocument()).Object as T;
    }


    /// <see cref="ICommand.Document"/>
    public IDocument Document { get; set; }


    public T DocumentObject { protected get; set; }

    protected string DocumentTypeName => Document?.DocType == null ? string.Empty : Document.DocType.Name;

    /// <see cref="ICommand.Do"/>
    public virtual void Do()
    {
        Document = GetDocument();
        DocumentObject = GetDocumentObject();
        if (!CheckReportPattern()) {
            return;
        }

        try {
            DoImpl();
        } catch (DirectoryNotFoundException) {
            MessageBoxOutput.Show(
                string.Format(
                    LocalizationManagerExtension.GetLocalizedString<CaeProjectLocalizationDictionary>
                        (CaeProjectLocalizationDictionary.ПапкаСПроектомНеНайдена_НеУдалосьСохранитьДокумент_0__),
                    Document.Text),
                PlatformLocalizationDictionary.Caption_Error, MessageBoxButton.OK,
                MessageBoxImage.Error);
        }
    }

    /// <summary>
    /// The || short-circuits, so the settings prompt appears only when the first check fails.
    /// </summary>
    protected virtual bool CheckReportPattern() =>
        CheckReportPatternCore() || HandleWrongDocPattern();

    /// <summary>
    /// Passes only when both document and object are set, the pattern string is non-empty, and
    /// DocPattern.Load returns a pattern that reports itself valid.
    /// </summary>
    private bool CheckReportPatternCore()
    {
        if (Document != null && DocumentObject != null)
        {
            var pattern = GetPattern();
            if (string.IsNullOrEmpty(pattern))
                return false;
            var docPattern = DocPattern.Load(pattern);
            if (docPattern == null)
                return false;
            if (!docPattern.IsPatternValid)
                return false;

            return true;
        }

        return false;
    }

    /// <summary>
    /// On Yes, the settings dialog opens without its refresh message, and then the pattern is
    /// checked again. On No, the method returns false and Do stops without running DoImpl.
    /// </summary>
    private bool HandleWrongDocPattern()
    {
        if (MessageBoxOutput.Show(
                string.Format(
                    LocalizationManagerExtension.GetLocalizedString<CaeProjectLocalizationDictionary>
                        (CaeProjectLocalizationDictionary.АктивныйШаблонНеНайденИлиПоврежден__0_ОткрытьОкноНастройкиШаблонов_),
                    System.Environment.NewLine),
                PlatformLocalizationDictionary.Caption_Error, MessageBoxButton.YesNo,
                MessageBoxImage.Information) == DialogResult.Yes)
        {

            _docReportSettings.SetupDocument(Document, DocumentObject, false);
            return CheckReportPatternCore();
        }
        return false;
    }

    protected virtual string GetPattern()
    {
        var docObj = DocumentObject as ReportDocument;
        return docObj?.GetPatternString();
    }


    /// <summary>
    /// Recurses depth-first, so every descendant closes before its parent. The document passed in
    /// is not closed itself.
    /// </summary>
    protected void CloseAllDocument(IDocument document)
    {
        foreach (var doc in document.Children.OfType<IDocument>()) {
            CloseAllDocument(doc);
            doc.Close();
        }
    }

    /// <summary>
    /// Each child gets its own copy of configItem, so changing one child's settings does not change
    /// the shared source.
    /// </summary>
    protected IDocument CreateChild(IDocumentType type, IDocument document, Config configItem)
    {
        var child = (IDocument)type.Create();
        Guard.ThrowIf.Variable.IsNull(child, nameof(child));
        child.Create();
        document.Children.Add(child);
        (((IObjectProvider<object>) child).Object as ReportDocument).ConfigItem = configItem.Copy();
        return child;
    }
}
