/*
 * Asks the user, through a modal selection window, how connected traces should move.
 */
using System.Windows;

using Prisarix.CAE.GUI;
using Prisarix.CAE.Module.ObjectHeightUpdateService.HeightUpdaters;
using Prisarix.Platform.FormExtension;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.ObjectHeightUpdateService;

/// <summary>
///     Сервис, создающей диалоговое окно выбора режима перемещения трассы
/// </summary>
[Component]
public sealed class TraceMoveModeProvider : ITraceMoveModeProvider
{
    private readonly IDialogStack _dialogStack;

    public TraceMoveModeProvider(IDialogStack dialogStack)
    {
        // The dialog stack supplies the owner for the modal window.
        _dialogStack = dialogStack;
        Guard.ThrowIf.Argument.IsNull(dialogStack);
    }

    /// <inheritdoc />
    public TraceMoveMode GetTraceMoveMode()
    {
        TraceMoveModeSelectionWindow traceMoveModeSelectionWindow = new TraceMoveModeSelectionWindow();
        // Blocks until the window is closed, then reads the choice the window recorded.
        traceMoveModeSelectionWindow.ShowDialogOnOwner(_dialogStack);

        if (traceMoveModeSelectionWindow.Result != TraceMoveMode.NotSpecified)
        {
            return traceMoveModeSelectionWindow.Result;
        }

        // A NotSpecified result falls back to moving only the selected trace, so callers never
        // receive NotSpecified from this method.
        return TraceMoveMode.OnlySelectedTrace;
    }
}
