/*
 * Reports the outcome of an export to the user through message boxes and an output log. The two
 * success methods show an information box. When the publish context's detailed output holds WARN
 * entries, that box also gets a button that opens the log at warning level. TryReportErrors opens
 * the log at ERROR level only when the output holds an ERROR entry, and it returns whether it did
 * so. ReportFatalError needs no context and shows just an error box with the given text.
 */
using System.Linq;
using Evos.Api.Model.Output;
using Prisarix.Utils;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Evos.Interfaces;
using Prisarix.CAE.Evos.Ui;
using Prisarix.CAE.Evos.Ui.EvosTreeLog;
using Prisarix.CAE.Evos.Ui.TreeLog.Interfaces;

namespace Prisarix.CAE.Evos.Services;

[Component]
internal sealed class EvosExportResultReporter : IEvosExportResultReporter
{
    /// <summary>
    /// Shows every dialog here: the success boxes, with or without the log button, and the fatal
    /// error box.
    /// </summary>
    private readonly IDialogStackMessageBox _messageBox;

    private readonly IOutputLogService _outputLogService;

    public EvosExportResultReporter(IDialogStackMessageBox messageBox, IOutputLogService outputLogService)
    {
        Guard.ThrowIf.Argument.IsNull(messageBox);
        Guard.ThrowIf.Argument.IsNull(outputLogService);

        _messageBox = messageBox;
        _outputLogService = outputLogService;
    }

    /// <summary>
    /// A null context is allowed and gives a plain box without the warnings button.
    /// </summary>
    public void ReportSuccess(IPublishContext? publishContext)
    {
        ShowResult(publishContext, GalmeriaEvosToolsLocalizationDictionary.ЭкспортВыполненУспешно.GetLocalizedString());
    }

    public void ReportSuccessWithoutChanges(IPublishContext? publishContext)
    {
        ShowResult(publishContext, GalmeriaEvosToolsLocalizationDictionary.ExportCompletedWithoutChanges.GetLocalizedString());
    }

    /// <summary>
    /// Only output entries at ERROR level count as errors, so warnings alone return false
    /// and leave reporting to the success path.
    /// </summary>
    public bool TryReportErrors(IPublishContext? publishContext)
    {
        // A null context has no output to scan, so nothing is shown and the caller gets false.
        if (publishContext == null)
        {
            return false;
        }

        // With no error entries, the caller is expected to report success
        // instead.
        if (!publishContext.Output.DetailedOutput.Any(x => x.Level == OutputLevel.ERROR))
        {
            return false;
        }

        // The log opens with the error title and ERROR as its level, and the method returns true
        // only after it has been shown.
        ShowLog(publishContext, GalmeriaEvosToolsLocalizationDictionary.ОшибкаПубликации.GetLocalizedString(), OutputLevel.ERROR);

        return true;
    }

    public void ReportFatalError(string message)
    {
        // There is no publish context here, so no log is offered, only the message text.
        Guard.ThrowIf.Argument.IsNull(message);

        _messageBox.Show(message, GalmeriaEvosToolsLocalizationDictionary.ОшибкаЭкспорта.GetLocalizedString(),
            MessageBoxImage.Error);
    }

    private void ShowResult(IPublishContext? publishContext, string text)
    {
        var caption = GalmeriaEvosToolsLocalizationDictionary.Экспорт.GetLocalizedString();

        // The lambda keeps the context and builds the warnings log only if the user presses the
        // button. Without warnings, the button would open an empty log, so it is left out.
        if (publishContext != null && HasWarnings(publishContext))
        {
            _messageBox.Show(text, caption, MessageBoxImage.Information,
                GalmeriaEvosToolsLocalizationDictionary.ПоказатьЖурналПредупреждений.GetLocalizedString(),
                () => ShowWarningsLog(publishContext));
        }
        else
        {
            _messageBox.Show(text, caption, MessageBoxImage.Information);
        }
    }

    private void ShowWarningsLog(IPublishContext publishContext)
    {
        ShowLog(publishContext, GalmeriaEvosToolsLocalizationDictionary.ПроблемыВозникшиеПриПубликации.GetLocalizedString(),
            OutputLevel.WARN);
    }

    /// <summary>
    /// The error path and the warning path both use this, so they differ only in title and level.
    /// Each call builds a new template object.
    /// </summary>
    private void ShowLog(IPublishContext publishContext, string title, OutputLevel level)
    {
        _outputLogService.ShowOutput(publishContext.Output.DetailedOutput, new EvosLogTreeTemplates(), publishContext,
            title, level);
    }

    /// <summary>
    /// Any() stops at the first WARN entry, and ERROR entries alone give false.
    /// </summary>
    private static bool HasWarnings(IPublishContext publishContext)
    {
        return publishContext.Output.DetailedOutput.Any(x => x.Level == OutputLevel.WARN);
    }
}
