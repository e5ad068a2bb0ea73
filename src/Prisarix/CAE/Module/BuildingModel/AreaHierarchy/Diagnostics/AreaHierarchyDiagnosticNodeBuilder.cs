/*
 * Turns an area-hierarchy diagnostic payload into a tree-log node. If the payload lists related
 * CAD object ids, the node's view model also gets a command that highlights those objects on the
 * plan. BuildCore uses the id count to decide whether to create the command. The command's
 * delegate captures the payload and calls ShowOnPlan, which runs the show service inside the CAD
 * access wrapper. The three services are null-checked once here and shared by every node this
 * builder creates.
 */
using System;
using Evos.Api.Model.Output;
using Prisarix.Acad;
using Prisarix.CAE.Evos.Ui.TreeLog.Services;
using Prisarix.CAE.Evos.Ui.TreeLog.ViewModels;
using Prisarix.CAE.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Platform.UI.Commands;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Diagnostics;

/// <summary>
/// Строит узел журнала для диагностики иерархии пространственных областей.
/// </summary>
/// <remarks>
/// Команда показа связанных контуров использует зарегистрированные сервисы модуля,
/// а не прототипы контуров. Для сообщений без идентификаторов Cad-объектов команда
/// не создается.
/// </remarks>
[Component]
public sealed class AreaHierarchyDiagnosticNodeBuilder : OutputNodeBuilderBase<AreaHierarchyDiagnosticPayload>
{
    private readonly ICadShowOnPlanService _showOnPlanService;
    private readonly ICadInteractionFromDialogService _cadInteractionFromDialogService;
    private readonly IDialogStackMessageBox _messageBox;

    public AreaHierarchyDiagnosticNodeBuilder
    (
        ICadShowOnPlanService showOnPlanService,
        ICadInteractionFromDialogService cadInteractionFromDialogService,
        IDialogStackMessageBox messageBox
    )
    {
        Guard.ThrowIf.Argument.IsNull(showOnPlanService);
        Guard.ThrowIf.Argument.IsNull(cadInteractionFromDialogService);
        Guard.ThrowIf.Argument.IsNull(messageBox);

        _showOnPlanService = showOnPlanService;
        _cadInteractionFromDialogService = cadInteractionFromDialogService;
        _messageBox = messageBox;
    }

    /// <inheritdoc cref="OutputNodeBuilderBase{TPayload}.BuildCore" />
    protected override TreeLogNode BuildCore(AreaHierarchyDiagnosticPayload payload, OutputLevel level, object? context)
    {
        // The payload has already dropped null and duplicate ids, so a zero count means there is
        // nothing to show. The node then gets no command, and its view model reports CanShowOnPlan
        // as false.
        if (payload.RelatedObjectIds.Count == 0)
        {
            return new TreeLogNode(new AreaHierarchyDiagnosticViewModel(payload, level));
        }

        // The lambda captures this payload, so each node's command shows its own ids. A command
        // parameter that is not a Window reaches ShowOnPlan as null.
        var showOnPlanCommand = new RelayCommand
        (
            parameter => ShowOnPlan(parameter as System.Windows.Window, payload)
        );

        return new TreeLogNode(new AreaHierarchyDiagnosticViewModel(payload, level, showOnPlanCommand));
    }

    /// <summary>
    /// Показывает связанные контуры под доступом Cad-приложения.
    /// </summary>
    /// <param name="window"> Окно, внутри которого открыт журнал. </param>
    /// <param name="payload"> Диагностическое сообщение. </param>
    private void ShowOnPlan(System.Windows.Window? window, AreaHierarchyDiagnosticPayload payload)
    {
        try
        {
            _cadInteractionFromDialogService.RunWithCadAccess(() =>
            {
                // The ids are shown one plan after another in red, with unselected objects shaded
                // gray.
                _showOnPlanService.ShowOnePlanAfterAnother
                (
                    payload.RelatedObjectIds,
                    new Prisarix.Acad.Module.ShowObjectSettings
                    {
                        Color = CwColors.Red,
                        ShadeUnselectedObjects = true,
                        ShadeColor = CwColors.Gray
                    }
                );
            });
        }
        catch (Exception exc)
        {
            // An exception from the wrapper or the show service ends in an error box rather than
            // leaving the command. The text is the localized prefix, a newline, then the exception
            // message, with an empty caption.
            _messageBox.Show
            (
                CaeProjectLocalizationDictionary.НеУдалосьПоказатьКонтурНаПлане_.GetLocalizedString() + "\n" + exc.Message,
                string.Empty,
                MessageBoxImage.Error
            );
        }
    }
}
