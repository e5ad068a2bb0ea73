/*
 * Context-menu command that moves stand pipes. Each Invoke reads the current CAD selection again
 * through the open service and hands it to a new MoveStandPipesCommandAction built over the
 * injected stand-pipe service. No state is kept between calls.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.ObjectService;
using Prisarix.Piping.Common.Module;
using Prisarix.Acad.CadCommand;

namespace Prisarix.Piping.Common.CadContexMenu.MoveStandPipes;

/// <summary>
/// Команда перемещения стояков.
/// </summary>
[CadCommandAttribute]
public sealed class MoveStandPipesCadCommand : IMoveStandPipesCadCommand
{
    private readonly ICadOpenService _openService;
    private readonly IMoveStandPipesService _service;

    /// <summary>
    /// Конструктор.
    /// </summary>
    public MoveStandPipesCadCommand(IMoveStandPipesService service, ICadOpenService openService)
    {
        Guard.ThrowIf.Argument.IsNull(openService, nameof(openService));
        Guard.ThrowIf.Argument.IsNull(service, nameof(service));

        _service = service;
        _openService = openService;
    }

    /// <inheritdoc cref="ICadCommand.Group"/>
    public string Group => "CONTEXT_MENU_COMMANDS";

    /// <inheritdoc cref="ICadCommand.Name"/>
    public string Name => "MOVE_STAND_PIPES";
    
    /// <inheritdoc cref="ICadCommand.Type"/>
    public CadCommandTypeEnum Type => CadCommandTypeEnum.ContextMenu;

    /// <inheritdoc cref="ICadCommand.Invoke"/>
    public void Invoke()
    {
        var objects = _openService.GetSelectedAcadObjects();
        // A null selection stops here with an exception. An empty list passes through and becomes
        // a no-op inside the action.
        Guard.ThrowIf.Variable.IsNull(objects, nameof(objects));
        // A fresh action per call costs only a reference to the shared service, so every
        // invocation works on the selection of that moment.
        var action = new MoveStandPipesCommandAction(_service);
        action.Invoke(objects);
    }
}
