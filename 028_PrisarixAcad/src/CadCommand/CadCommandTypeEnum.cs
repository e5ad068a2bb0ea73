namespace Prisarix.Acad.CadCommand;

/// <summary>
/// Command modes used when registering CAD commands.
/// </summary>
public enum CadCommandTypeEnum
{
    CmdModal = 1,
    CmdSession = 2,
    CmdModalPickset = 3,
    CmdSessionPickset = 4,          // modifier command
    CmdTransparent = 5,             // transparent command, start session automatically

    // Other names the callers give to the same kinds.
    Model = CmdModal,
    ModelMarked = CmdModalPickset,  // modal command on the picked objects
    Session = CmdSession,
    SessionMarked = CmdSessionPickset,
    ContextMenu = CmdModalPickset,  // a command of the context menu runs on the picked objects
    ContextMenuCommand = CmdModalPickset,
    ClassicPropertyEditor = CmdModalPickset,
    AddInclineNote = CmdModal,      // the slope note is placed by a modal command
}
