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
}
