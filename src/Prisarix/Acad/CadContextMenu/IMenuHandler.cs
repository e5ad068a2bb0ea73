/*
 * Returns a uint menu value for a set of object ids, and checks and executes commands by index.
 */
namespace Prisarix.Acad.CadContextMenu;

public interface IMenuHandler
{
    bool IsCommandHandler(int index);
    void ExecuteCommand(int index);
    uint GetMenu(GlobalId[] objIds);
}
