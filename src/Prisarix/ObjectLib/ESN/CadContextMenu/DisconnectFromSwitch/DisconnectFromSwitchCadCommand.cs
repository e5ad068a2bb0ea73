/*
 * Runs the disconnect-from-switch CAD command. It gets switches through
 * GetSelectedOrSelectObjects, prompts for a number through the highlight manager, and hands that
 * number with the switches to DisconnectFromSwitchCommandAction. Nothing happens when no switch is
 * obtained or the typed text does not parse as an integer.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.ObjectService;
using Prisarix.Electrica;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.ESN.CadContextMenu.DisconnectFromSwitch;

[CadCommand]
public sealed class DisconnectFromSwitchCadCommand :
    IDisconnectFromSwitchCadCommand
{
    private readonly ICadOpenService _openService;
    private readonly IAcadHighlightManager _highlightService;

    public DisconnectFromSwitchCadCommand(
        ICadOpenService openService,
        IAcadHighlightManager highlightService)
    {
        Guard.ThrowIf.Argument.IsNull(highlightService);
        Guard.ThrowIf.Argument.IsNull(openService);

        _openService = openService;
        _highlightService = highlightService;
    }

    public string Group => "CONTEXT_MENU_COMMANDS";

    public string Name => "DISCONNECT_FROM_SWITCH";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModalPickset;

    public void Invoke()
    {
        var objects = _openService
            .GetSelectedOrSelectObjects<IElSwitch>();

        if (objects.IsEmpty())
        {
            return;
        }

        var action = new DisconnectFromSwitchCommandAction();

        _highlightService
            .AcadGetUserInput(
                WireCommonLocalizationManager
                    .DiapCount,
                out var input);

        // Input such as "2" gives section 2; empty or non-numeric text ends the command before the
        // action runs.
        if (!int.TryParse(input, out var sectionIndex))
        {
            return;
        }

        action.Invoke(objects, sectionIndex);
    }
}
