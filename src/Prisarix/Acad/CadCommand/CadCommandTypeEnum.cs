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

    // Toolbar and menu commands that work in the current drawing: modal.
    ACAD_CMD = CmdModal,
    Acad = CmdModal,
    CadNet = CmdModal,
    CadNetUi = CmdModal,
    CadModule = CmdModal,
    CadProject = CmdModal,          // CadProject | CadModule stays modal
    ArxUi = CmdModal,
    AddInMenu = CmdModal,
    COM_CMD = CmdModal,
    Create = CmdModal,
    Dialog = CmdModal,              // shows a modal dialog over the drawing
    DRAW = CmdModal,
    Edit = CmdModal,
    INVOKE = CmdModal,
    Function = CmdModal,
    ModalCommand = CmdModal,
    NEW_CMD = CmdModal,
    NoSelect = CmdModal,            // needs no picked objects
    Wo = CmdModal,
    ActionType = CmdModal,
    ByObjectCommands = CmdModalPickset, // works on the picked objects when there are some

    // Commands on the picked objects (context menu): modal with the pickset.
    AcAz = CmdModalPickset,
    Cad = CmdModalPickset,
    CADCONTEXRAR = CmdModalPickset,
    CommandSet = CmdModalPickset,
    CommandUsePickSet = CmdModalPickset,
    Context = CmdModalPickset,
    CONTEXT_COMMAND = CmdModalPickset,
    Contour = CmdModalPickset,      // on the picked room outlines
    IndependentMenu = CmdModalPickset,
    NetToolware = CmdModalPickset,
    NOT_CHECKED_MODEL_OBJECT_COMMAND = CmdModalPickset,
    ObjectSelect = CmdModalPickset,
    ObjectsSelect = CmdModalPickset,
    ObjectTransform = CmdModalPickset,
    Scripted = CmdModalPickset,
    Selected = CmdModalPickset,
    SelectedAcadObject = CmdModalPickset,
    TransactionalAcrossCommand = CmdModalPickset,
    Ui = CmdModalPickset,
    WithAcadMdiFrame = CmdModalPickset,

    // Commands that run in the application's context: open a project, show a palette, work across drawings.
    OPEN_PROJECT = CmdSession,
    Radio = CmdSession,             // shows a palette (the assistant's chat and its settings)
    Global = CmdSession,            // works on the whole project, across its drawings
}
