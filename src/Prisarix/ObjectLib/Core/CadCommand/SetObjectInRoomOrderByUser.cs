/*
 * Registers the modal command SCS_SET_ROOM_ORDER in the CAE toolbar group. It asks the room object
 * order service to let the user choose the order, and makes no checks before that call.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.CAE.Module.BuildingModel.RoomServices;

namespace Prisarix.ObjectLib.Core.CadCommand;

[CadCommand]
public sealed class SetObjectInRoomOrderByUser : ICadCommand
{
    private readonly IRoomObjectOrderService _roomObjectOrderService;

    public SetObjectInRoomOrderByUser(IRoomObjectOrderService roomObjectOrderService)
    {
        _roomObjectOrderService = roomObjectOrderService;
    }

    public string Group => "CWP_CAE_TOOLBAR_CMDS";

    public string Name => "SCS_SET_ROOM_ORDER";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

    public void Invoke()
    {
        _roomObjectOrderService.SelectOrderByUser();
    }
}
