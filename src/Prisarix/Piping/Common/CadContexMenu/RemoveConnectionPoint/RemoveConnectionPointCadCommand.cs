/*
 * Context-menu command that removes a connection point from a twin stand pipe. It reads the
 * current selection, treats its first object as an ITwinStandPipe and passes it to the heating
 * twin-stand-pipe service. Invoke re-checks the same two-point minimum as the matching builder's
 * Support, since it reads the selection anew when it runs.
 */
using System;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.ObjectService;
using Prisarix.Heating;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Acad.CadCommand;

namespace Prisarix.Piping.Common.CadContexMenu.RemoveConnectionPoint;

/// <summary>
/// Команда удаления точки подключения.
/// </summary>
[CadCommandAttribute]
public sealed class RemoveConnectionPointCadCommand : IRemoveConnectionPointCadCommand
{
    private readonly ICadOpenService _openService;
    private readonly IHtTwinStandPipeService _service;

    /// <summary>
    /// Конструктор.
    /// </summary>
    public RemoveConnectionPointCadCommand(IHtTwinStandPipeService service, ICadOpenService openService)
    {
        Guard.ThrowIf.Argument.IsNull(openService, nameof(openService));
        Guard.ThrowIf.Argument.IsNull(service, nameof(service));

        _service = service;
        _openService = openService;
    }

    /// <inheritdoc cref="ICadCommand.Group"/>
    public string Group => "CONTEXT_MENU_COMMANDS";

    /// <inheritdoc cref="ICadCommand.Name"/>
    public string Name => "REMOVE_CONNECTION_POINT";
    
    /// <inheritdoc cref="ICadCommand.Type"/>
    public CadCommandTypeEnum Type => CadCommandTypeEnum.ContextMenu;

    /// <inheritdoc cref="ICadCommand.Invoke"/>
    public void Invoke()
    {
        var objects = _openService.GetSelectedAcadObjects();
        Guard.ThrowIf.Variable.IsNull(objects, nameof(objects));
        // The as-cast yields null for an empty selection or when the first object is of another
        // type.
        var stand = objects.FirstOrDefault() as ITwinStandPipe;
        
        // A stand with one connection point, or none, is left untouched; only two or more reach
        // the service.
        if (stand == null || stand.ConnectionPoints.Count < 2)
            return;

        _service.RemoveConnectionPoint(stand);
    }
}
