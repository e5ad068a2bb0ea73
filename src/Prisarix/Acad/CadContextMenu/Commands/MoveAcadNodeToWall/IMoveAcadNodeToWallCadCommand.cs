using Prisarix.Acad.CadCommand;

namespace Prisarix.Acad.CadContextMenu.Commands.MoveAcadNodeToWall;

/// <summary>
/// Moves the selected object onto the nearest wall.
/// </summary>
public interface IMoveAcadNodeToWallCadCommand : ICadCommand
{
}
