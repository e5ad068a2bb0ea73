/*
 * Context-menu command that flips rectangular-zone visibility on the current selection: Invoke
 * reads the selected objects from the open service and passes them to a new
 * ChangeRoomRectZoneVisibilityCommandAction, which does the toggling.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Guard;

namespace Prisarix.CAE.CadContextMenu.ChangeRoomRectZoneVisibility;

[CadCommand]
public sealed class ChangeRoomRectZoneVisibilityCadCommand : IChangeRoomRectZoneVisibilityCadCommand
{
    private readonly ICadOpenService _openService;

    public ChangeRoomRectZoneVisibilityCadCommand(ICadOpenService openService)
    {
        ThrowIf.Argument.IsNull(openService);
        _openService = openService;
    }

    #region Implementation of ICadCommand
    public string Group => "CONTEXT_MENU_COMMANDS";

    public string Name => "CHANGE_ROOM_RECT_ZONE_VISIBILITY";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.NetToolware;

    public void Invoke()
    {
        var objects = _openService.GetSelectedAcadObjects();
        // A null selection throws here instead of being passed to the action.
        Guard.ThrowIf.Variable.IsNull(objects);
        ChangeRoomRectZoneVisibilityCommandAction action = new();
        action.Invoke(objects);
    }
	#endregion
}
