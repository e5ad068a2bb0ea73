/*
 * Defines a context-menu CAD command that works on the objects already selected in the drawing and
 * hands them to a new CopyLightParamsAction. The open service comes in through the constructor and
 * is rejected there if it is null, so Invoke can use it without a check.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;

namespace Prisarix.ObjectLib.ESN.CadContextMenu.CopyLightParams;

[CadCommand]
public sealed class CopyLightParametersCadCommand :
    ICopyLightParametersCadCommand
{
    private readonly ICadOpenService _openService;

    public CopyLightParametersCadCommand(
        ICadOpenService openService)
    {
        Guard.ThrowIf.Argument.IsNull(openService);

        _openService = openService;
    }

    /// <summary>
    /// Group and Name identify the command to the host. Type marks it as modal and working on the
    /// pickset.
    /// </summary>
    public string Group => "CONTEXT_MENU_COMMANDS";

    public string Name => "COPY_LIGHT_PARAMETERS";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModalPickset;

    public void Invoke()
    {
        // Uses the current selection without prompting; a null result throws instead of silently
        // doing nothing.
        IReadOnlyList<IAcadObject>? objects = _openService.GetSelectedAcadObjects();

        Guard.ThrowIf.Variable.IsNull(objects);

        var action = new CopyLightParamsAction();

        action.Invoke(objects);
    }
}
