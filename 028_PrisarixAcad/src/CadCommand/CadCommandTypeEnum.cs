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
    Transaction = CmdModal,         // the command does its work in one transaction of the drawing
    Menu = CmdModal,                // started from the menu
    Toolbar = CmdModal,             // started from the toolbar (Menu | Toolbar: from both)
    Document = CmdModal,            // works on the current drawing
    Command = CmdModal,
    Application = CmdSession,       // runs in the application's context: sends commands, opens and switches drawings
    CommandAsync = CmdSession,      // shows another paper or drawing, so it runs in the application's context
    CreatePallete = CmdSession,     // shows a palette of the application, bound to no drawing
}
