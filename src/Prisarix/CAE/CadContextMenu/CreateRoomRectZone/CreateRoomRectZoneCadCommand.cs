/*
 * Context-menu command that opens the room zone editor for a selected contour. Invoke reads the
 * selection from the open service and passes it to a new CreateRoomRectZoneCommandAction, together
 * with the factory, the zone name service, the dialog stack and the document scale. The action
 * then decides whether the selection qualifies and shows the dialog.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.CAE.RoomsAndFloors.RoomZeonEditor.Model;
using Prisarix.Platform.FormExtension;
using Guard;

namespace Prisarix.CAE.CadContextMenu.CreateRoomRectZone;

[CadCommand]
public sealed class CreateRoomRectZoneCadCommand : ICreateRoomRectZoneCadCommand
{
	private readonly IDialogStack _dialogStack;
	private readonly ICadOpenService _openService;
	private readonly IRoomZoneNameService _roomZoneNameService;
	private readonly IWoFactory _woFactory;
	private readonly ICadDocumentScale _cadDocumentScale;

	/// <summary>
	/// All five dependencies are null-checked before any of them is stored.
	/// </summary>
	public CreateRoomRectZoneCadCommand(ICadOpenService openService, IRoomZoneNameService roomZoneNameService, IDialogStack dialogStack,	IWoFactory woFactory, ICadDocumentScale cadDocumentScale)
	{
		ThrowIf.Argument.IsNull(cadDocumentScale);
		ThrowIf.Argument.IsNull(openService);
		ThrowIf.Argument.IsNull(roomZoneNameService);
		ThrowIf.Argument.IsNull(dialogStack);
		ThrowIf.Argument.IsNull(woFactory);
		_openService = openService;
		_roomZoneNameService = roomZoneNameService;
		_dialogStack = dialogStack;
		_woFactory = woFactory;
		_cadDocumentScale = cadDocumentScale;
	}

	#region Implementation of ICadCommand

	public string Group => "CONTEXT_MENU_COMMANDS";

	public string Name => "CREATE_ROOM_RECT_ZONE";

	public CadCommandTypeEnum Type => CadCommandTypeEnum.NetToolware;

	public void Invoke()
	{
		var objects = _openService.GetSelectedAcadObjects();
		// A null selection throws here; an empty or multi-object selection is left to the action,
		// which then does nothing.
		Guard.ThrowIf.Argument.IsNull(objects);
		CreateRoomRectZoneCommandAction action = new(_woFactory, _roomZoneNameService, _dialogStack, _cadDocumentScale);
		action.Invoke(objects);
	}
	#endregion
}
