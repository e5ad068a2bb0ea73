namespace Prisarix.ASU.AddIn.CadCommand;

/// <summary>
/// The ids of the groups of the ASU commands in the CAD interface; a group is named by the name of its member.
/// </summary>
public enum AsuCommandGroupId
{
    /// <summary>The commands of the ASU toolbar.</summary>
    CWP_ASU_TOOLBAR_CMDS,

    /// <summary>The commands of the context menu.</summary>
    CONTEXT_MENU_COMMANDS,
}
