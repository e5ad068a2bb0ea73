/*
 * Returns menu groups, then the commands of a named group, with or without object ids.
 */
namespace Prisarix.Acad.Quad_commands;

public interface IQuadMenuProvider
{
    QuadMenuGroupDto[] GetGroups();
    QuadMenuItemDto[] GetCommands(string groupName, GlobalId[] globalIds);
    QuadMenuItemDto[] GetCommands(string groupName);
}
