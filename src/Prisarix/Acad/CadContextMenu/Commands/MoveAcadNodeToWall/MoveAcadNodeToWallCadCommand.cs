/*
 * Context-menu command that moves the selected objects onto a wall. Invoke reads the current
 * selection, throws if it is null, and hands it to a new MoveAcadNodeToWallCommandAction built
 * around the injected walls router jigger tools. The command itself does not check object kinds;
 * MoveAcadNodeToWallCommandSupportChecker expresses the rule for opening nodes.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Module;
using Prisarix.Acad.ObjectService;
using Prisarix.Acad.ObjectsStuff;
namespace Prisarix.Acad.CadContextMenu.Commands.MoveAcadNodeToWall;

[CadCommand.CadCommand]
public sealed class MoveAcadNodeToWallCadCommand : IMoveAcadNodeToWallCadCommand
{
    #region Fields

    private readonly ICadOpenService _openService;
    private readonly IWallsRouterJiggerTools _wallsRouterJigger;

    #endregion

    public MoveAcadNodeToWallCadCommand(
        IWallsRouterJiggerTools wallsRouterJigger,
        ICadOpenService openService)
    {
        Guard.ThrowIf.Argument.IsNull(openService);
        Guard.ThrowIf.Argument.IsNull(wallsRouterJigger);

        _wallsRouterJigger = wallsRouterJigger;
        _openService = openService;
    }

    #region Implementation of ICadCommand

    public string Group => "CONTEXT_MENU_COMMANDS";
    public string Name => "MOVE_ACAD_NODE_TO_WALL";
    public CadCommandTypeEnum Type => CadCommandTypeEnum.ContextMenu;

    public void Invoke()
    {
        var objects = _openService.GetSelectedAcadObjects();
        Guard.ThrowIf.Variable.IsNull(objects);

        // A new action is built on each call and holds nothing beyond the shared jigger tools.
        var action = new MoveAcadNodeToWallCommandAction(_wallsRouterJigger);
        action.Invoke(objects);
    }

    #endregion
}
