/*
 * Connects a chosen section of a switch through a context-menu command. It takes the switches
 * already selected, or asks the user to select them, then prompts for a section number. It passes
 * both to ConnectToSwitchCommandAction together with the connecting and selection services. An
 * empty selection returns before any prompt is shown.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.ObjectService;
using Prisarix.CAE;
using Prisarix.Electrica;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.ObjectLib.ESN.CadContextMenu.ConnectToSwitch;

[CadCommand]
public sealed class ConnectToSwitchCadCommand :
    IConnectToSwitchCadCommand
{
    private readonly IMasterDeviceConnecting _masterDeviceConnecting;
    private readonly ICadOpenService _openService;
    private readonly IScaledSelectionService _selectionService;
    private readonly IAcadHighlightManager _highlightService;

    public ConnectToSwitchCadCommand(
        IMasterDeviceConnecting masterDeviceConnecting,
        ICadOpenService openService,
        IScaledSelectionService selectionService,
        IAcadHighlightManager highlightService)
    {
        // A null dependency throws here, before any field is assigned.
        Guard.ThrowIf.Argument.IsNull(highlightService);
        Guard.ThrowIf.Argument.IsNull(openService);
        Guard.ThrowIf.Argument.IsNull(selectionService);
        Guard.ThrowIf.Argument.IsNull(masterDeviceConnecting);

        _masterDeviceConnecting = masterDeviceConnecting;
        _openService = openService;
        _selectionService = selectionService;
        _highlightService = highlightService;
    }

    /// <summary>
    /// This group is shared with the disconnect command, and Name tells the two apart.
    /// </summary>
    public string Group => "CONTEXT_MENU_COMMANDS";

    public string Name => "CONNECT_TO_SWITCH";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModalPickset;

    public void Invoke()
    {
        var objects = _openService.GetSelectedOrSelectObjects<IElSwitch>();

        if (objects.IsEmpty())
        {
            return;
        }

        // The action is built before the prompt, but it is used only if the typed number parses.
        var action = new ConnectToSwitchCommandAction(
            _masterDeviceConnecting,
            _selectionService);

        // A leading newline puts the prompt on its own line in the command window.
        _highlightService.AcadGetUserInput(
            $"\n{WireCommonLocalizationManager.DiapCount}",
            out var input);

        // Non-numeric or cancelled input ends the command before any endpoint is picked.
        if (!int.TryParse(input, out var sectionIndex))
        {
            return;
        }

        // The index is not range-checked here; the menu builder supplies values counting from 1.
        action.Invoke(objects, sectionIndex);
    }
}
