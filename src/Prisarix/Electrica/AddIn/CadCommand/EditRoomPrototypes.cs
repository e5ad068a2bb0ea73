/*
 * Modal CAD command EL_EDIT_ROOM_PROTOTYPES that makes no document or space checks and simply
 * opens the prototype editor form through the injected IElRoomPrototypeSrv.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.ObjectLib.ESN.RoomPrototype;

namespace Prisarix.Electrica.AddIn.CadCommand;

[Prisarix.Acad.CadCommand.CadCommand]
public sealed class EditRoomPrototypes : ICadCommand
{
	private readonly IElRoomPrototypeSrv _elRoomPrototypeSrv;

	public EditRoomPrototypes(IElRoomPrototypeSrv elRoomPrototypeSrv)
	{
		_elRoomPrototypeSrv = elRoomPrototypeSrv;
	}

	public string Group => "CWP_EL_TOOLBAR_CMDS";

	public string Name => "EL_EDIT_ROOM_PROTOTYPES";

	public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

	public void Invoke()
	{
		_elRoomPrototypeSrv.ShowPrototypeEditorForm();
	}
}
