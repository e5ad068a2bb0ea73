using Prisarix.Acad.CadCommand;

namespace Prisarix.CAE.CadContextMenu.VertexToContourCommands;

/// <summary>
/// The command through which its menu builder receives RemoveVertexFromContourCadCommand.
/// </summary>
public interface IRemoveVertexFromContourCadCommand : ICadCommand
{
}
