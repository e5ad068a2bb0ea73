/*
 * Context-menu command that refreshes object views. It reads the current selection and calls
 * UpdateView(false) on every object that implements IObjectView, skipping the rest. The matching
 * builder shows it only when all selected objects are ITbStandPipe or ITwinStandPipe, but Invoke
 * itself filters only by IObjectView.
 */
using System;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.ObjectService;
using Prisarix.Acad.CadCommand;
using Prisarix.Extensions;
using Prisarix.Platform.Localization;
using Prisarix.Piping.Common.Localization;

namespace Prisarix.Piping.Common.CadContexMenu.Update2D3DStandpipe;

/// <summary>
/// Команда обновления 2D/3D вида стояков.
/// </summary>
[CadCommandAttribute]
public sealed class Update2D3DStandpipeCadCommand : IUpdate2D3DStandpipeCadCommand
{
    private readonly ICadOpenService _openService;

    /// <summary>
    /// Конструктор.
    /// </summary>
    public Update2D3DStandpipeCadCommand(ICadOpenService openService)
    {
        Guard.ThrowIf.Argument.IsNull(openService, nameof(openService));

        _openService = openService;
    }

    /// <inheritdoc cref="ICadCommand.Group"/>
    public string Group => "CONTEXT_MENU_COMMANDS";

    /// <inheritdoc cref="ICadCommand.Name"/>
    public string Name => "UPDATE_2D_3D_STANDPIPE";

    /// <inheritdoc cref="ICadCommand.Type"/>
    public CadCommandTypeEnum Type => CadCommandTypeEnum.ContextMenu;

    /// <inheritdoc cref="ICadCommand.Invoke"/>
    public void Invoke()
    {
        var objects = _openService.GetSelectedAcadObjects();
        Guard.ThrowIf.Variable.IsNull(objects, nameof(objects));
        // OfType drops objects without IObjectView, so an empty selection or one with no such
        // objects leaves every view as it was.
        objects.OfType<IObjectView>().ForEach(o => o.UpdateView(false));
    }
}
