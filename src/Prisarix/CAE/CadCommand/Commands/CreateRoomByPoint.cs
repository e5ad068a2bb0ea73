/*
 * Registers a project-level command whose whole action is one call to the room contour creator,
 * typed to RoomContour; unlike the contour commands, it performs no space check of its own before
 * delegating.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.CAE.RoomsAndFloors;

namespace Prisarix.CAE.CadCommand.Commands;

/// <summary>
/// Команда создания комнаты по точке внутри контура помещения
/// </summary>
[CadCommand]
public sealed class CreateRoomByPoint :
  ICadCommand
{
  private readonly IRoomContourCreator _roomContourCreator;

  public CreateRoomByPoint(IRoomContourCreator roomContourCreator) {
    Guard.ThrowIf.Argument.IsNull(roomContourCreator, nameof(roomContourCreator));

    _roomContourCreator = roomContourCreator;
  }

  #region ICadCommand

  public string Group => "CWP_CAE_TOOLBAR_CMDS";

  public string Name => "CW_CREATE_ROOM_BY_POINT";

  public CadCommandTypeEnum Type => CadCommandTypeEnum.CadProject;

  public void Invoke() => _roomContourCreator.CreateRoom<RoomContour>();

  #endregion
}
