/*
 * Context-menu command that swaps branches of 3D traces. It reads the current selection and calls
 * Revert3DTrace on every object in it that is an ITbTrace, skipping all others. Invoke does not
 * check the thread count or the current view; those checks exist only in the builder's Support.
 */
using System;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.ObjectService;
using Prisarix.Extensions;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Acad.CadCommand;

namespace Prisarix.Piping.Common.CadContexMenu.Revert3DTrace;

/// <summary>
/// Команда изменения местами веток во всех 3D планах 3D трубопровода.
/// </summary>
[CadCommandAttribute]
public sealed class Revert3DTraceCadCommand : IRevert3DTraceCadCommand
{
    private readonly ICadOpenService _openService;

    /// <summary>
    /// Конструктор.
    /// </summary>
    public Revert3DTraceCadCommand(ICadOpenService openService)
    {
        Guard.ThrowIf.Argument.IsNull(openService, nameof(openService));
        
        _openService = openService;
    }

    /// <inheritdoc cref="ICadCommand.Group"/>
    public string Group => "CONTEXT_MENU_COMMANDS";

    /// <inheritdoc cref="ICadCommand.Name"/>
    public string Name => "REVERT_3D_TRACE";
    
    /// <inheritdoc cref="ICadCommand.Type"/>
    public CadCommandTypeEnum Type => CadCommandTypeEnum.ContextMenu;

    /// <inheritdoc cref="ICadCommand.Invoke"/>
    public void Invoke()
    {
        var objects = _openService.GetSelectedAcadObjects();
        Guard.ThrowIf.Variable.IsNull(objects, nameof(objects));
        // OfType filters out non-trace objects, so an empty selection or one without traces does
        // nothing, and several traces are each reverted.
        objects.OfType<ITbTrace>().ForEach(t => t.Revert3DTrace());
    }
}
