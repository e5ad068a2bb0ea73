/*
 * Decides how finished area-hierarchy diagnostics reach the user. Both public entry points
 * validate the list and pass it to Show with their own warning-summary template. Show opens the
 * log at once when forced or when any entry is an error. Otherwise it counts warnings and, if
 * there are any, shows a warning box whose details button opens the same log. ShowLog adds a
 * single Debug placeholder when the list is empty, so the log always has at least one row.
 */
using System.Collections.Generic;
using System.Linq;
using Evos.Api.Model.Output;
using Prisarix.CAE.Evos.Ui.TreeLog.Interfaces;
using Prisarix.CAE.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Diagnostics;

/// <summary>
/// Выводит диагностику иерархии пространственных областей в журнал задачи.
/// </summary>
[Component]
public sealed class AreaHierarchyDiagnosticsReporter : IAreaHierarchyDiagnosticsReporter
{
    private readonly IOutputLogService _outputLogService;
    private readonly IDialogStackMessageBox _messageBox;

    public AreaHierarchyDiagnosticsReporter
    (
        IOutputLogService outputLogService,
        IDialogStackMessageBox messageBox
    )
    {
        Guard.ThrowIf.Argument.IsNull(outputLogService);
        Guard.ThrowIf.Argument.IsNull(messageBox);

        _outputLogService = outputLogService;
        _messageBox = messageBox;
    }

    /// <inheritdoc cref="IAreaHierarchyDiagnosticsReporter.ShowHierarchyBuilt"/>
    public void ShowHierarchyBuilt(IReadOnlyList<OperationOutputEntry> diagnostics)
    {
        Guard.ThrowIf.Argument.IsNull(diagnostics);

        // Building the hierarchy never forces the log, so a result with no errors and no warnings
        // shows nothing.
        Show(diagnostics, false, CaeProjectLocalizationDictionary.ИерархияПостроена_Предупреждений__0_);
    }

    /// <inheritdoc cref="IAreaHierarchyDiagnosticsReporter.ShowOperationCompleted"/>
    public void ShowOperationCompleted(IReadOnlyList<OperationOutputEntry> diagnostics, bool forceShow = false)
    {
        Guard.ThrowIf.Argument.IsNull(diagnostics);

        Show(diagnostics, forceShow, CaeProjectLocalizationDictionary.ОперацияЗавершена_Предупреждений__0_);
    }

    private void Show(IReadOnlyList<OperationOutputEntry> diagnostics, bool forceShow, CaeProjectLocalizationDictionary warningsSummary)
    {
        // Errors take precedence: with one error and five warnings, the log opens directly and no
        // summary box appears.
        if (forceShow || diagnostics.Any(diagnostic => diagnostic.Level == OutputLevel.Error))
        {
            ShowLog(diagnostics);
            return;
        }

        // For example, two Warning entries and one Debug entry give a count of 2, which is
        // formatted into the summary template. Entries at other levels are not counted.
        var warningCount = diagnostics.Count(diagnostic => diagnostic.Level == OutputLevel.Warning);
        if (warningCount == 0)
        {
            return;
        }

        // The details callback captures the same list, so the log it opens holds exactly the
        // entries summarized here.
        _messageBox.Show
        (
            string.Format(warningsSummary.GetLocalizedString(), warningCount),
            CaeProjectLocalizationDictionary.Внимание.GetLocalizedString(),
            MessageBoxImage.Warning,
            CaeProjectLocalizationDictionary.ПоказатьПодробности.GetLocalizedString(),
            () => ShowLog(diagnostics)
        );
    }

    private void ShowLog(IReadOnlyList<OperationOutputEntry> diagnostics)
    {
        // An empty list only gets here through forceShow, because without it the warning count of
        // zero returns early.
        var entries = diagnostics.Count > 0
            ? diagnostics
            : [new OperationOutputEntry(OutputLevel.Debug, CaeProjectLocalizationDictionary.ДиагностическиеСообщенияОтсутствуют.GetLocalizedString())];

        _outputLogService.ShowOutput
        (
            entries,
            new AreaHierarchyLogTreeTemplates(),
            title: CaeProjectLocalizationDictionary.Журнал.GetLocalizedString()
        );
    }
}
