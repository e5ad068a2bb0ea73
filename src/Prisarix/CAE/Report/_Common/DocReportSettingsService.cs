/*
 * Runs the template-settings dialog for one report document. The result is applied to that
 * document and to its descendants of the same type. The process-wide active pattern for the config
 * is restored afterwards.
 */
using Prisarix.Kit.Doc_Core.Doc_Settings;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Platform.UI.Localization;
using Prisarix.Studio.DocCore;
using Prisarix.CAE.Localization;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.CAE.Report._Common;


[ComponentAttribute]
public sealed class DocReportSettingsService : IDocReportSettingsService
{
    private readonly IMessageBox _messageBoxOutput;
    private readonly IDocSettingsManager _docSettingsManager;

    public DocReportSettingsService(IMessageBox messageBoxOutput, IDocSettingsManager docSettingsManager)
    {
        Guard.ThrowIf.Argument.IsNull(docSettingsManager, nameof(docSettingsManager));
        Guard.ThrowIf.Argument.IsNull(messageBoxOutput, nameof(messageBoxOutput));
        _messageBoxOutput = messageBoxOutput;
        _docSettingsManager = docSettingsManager;
    }


    /// <summary>
    /// Example: the global active pattern is A, the document's template is B, and the user picks C
    /// in the dialog. The document and its descendants get C, its Report is cleared, and the global
    /// pattern goes back to A.
    /// </summary>
    public void SetupDocument<T>(IDocument document, T documentObject, bool showMessage) where T : ReportDocument
    {
        var configName = documentObject.GetConfigName();
        var schemaName = documentObject.GetSchemaName();
        var activePattern = _docSettingsManager.GetActivePattern(configName);
        // A document with no template yet adopts the current global active pattern.
        if (string.IsNullOrEmpty(documentObject.ConfigItem.TemplateFile)) {
            documentObject.ConfigItem.TemplateFile = activePattern;
        }
        // The document's template is made the active one before ShowSettings, so the dialog opens
        // on it.
        _docSettingsManager.SetActivePattern(configName, documentObject.ConfigItem.TemplateFile);    
        _docSettingsManager.ShowSettings(schemaName, configName);
        var currentPattern = _docSettingsManager.GetActivePattern(configName);
        // Choosing a different template clears the built report. The optional message asks the
        // user to refresh that document.
        if (documentObject.ConfigItem.TemplateFile != currentPattern) {
            documentObject.Report = null;
            if (showMessage) {
                _messageBoxOutput.Show(string.Format(
                    LocalizationManagerExtension.GetLocalizedString<CaeProjectLocalizationDictionary>(
                        CaeProjectLocalizationDictionary.ОбновитеДокумент), document.Text),
                    PlatformUILocalizationDictionary.Caption_Information, MessageBoxButton.OK,
                    MessageBoxImage.Information);
            }
        }

        documentObject.ConfigItem.TemplateFile = currentPattern;
        SetTemplateToChildren<T>(documentObject, documentObject.ConfigItem.TemplateFile);

        documentObject.OnChange();
        
        // When no global pattern was set beforehand, the document's chosen template becomes the
        // global pattern.
        if (string.IsNullOrEmpty(activePattern)) {
            activePattern = documentObject.ConfigItem.TemplateFile;
        }
        _docSettingsManager.SetActivePattern(configName, activePattern);

    }

    /// <summary>
    /// Walks the document tree recursively. Only children whose object is a T are updated and
    /// descended into. Other children and their subtrees are skipped.
    /// </summary>
    private void SetTemplateToChildren<T>(object documentObject, string templatePath) where T : ReportDocument
    {
        foreach (var item in ((ISetDocument)documentObject).Document.Children)
        {
            T? reportDocument = ((IObjectProvider<object>) (item as IDocument))?.Object as T;
            if (reportDocument is not null)
            {
                reportDocument.ConfigItem.TemplateFile = templatePath;
                SetTemplateToChildren<T>(reportDocument, templatePath);
            }
        }
    }
}
