/*
 * Registers a modal command that may run outside a project, as its InvokeOutsideProject attribute
 * marks. It opens a new door templates window as a dialog whose owner comes from the dialog stack.
 */
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Acad.CadCommand;
using Prisarix.Platform.FormExtension;

namespace Prisarix.ObjectLib.Core.CadCommand;

[CadCommand, InvokeOutsideProject]
public sealed class CreateDoorTemplate : ICadCommand
{
    private readonly IDialogStack _dialogStack;

    public CreateDoorTemplate(IDialogStack dialogStack)
    {
        Guard.ThrowIf.Argument.IsNull(dialogStack);
        _dialogStack = dialogStack;
    }

    public string Group => "CWP_TOOLBAR_CMDS";
    public string Name => "CW_DOOR_TEMPLATE";
    public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

    public void Invoke()
    {
        var wnd = new DoorTemplatesWindow();
        wnd.ShowDialogOnOwner(_dialogStack);
    }
}
