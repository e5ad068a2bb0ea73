using Prisarix.Acad.CadCommand;

namespace Prisarix.CAE.CadContextMenu.VertexToContourCommands;

/// <summary>
/// The command through which its menu builder receives InsertVertexToContourCadCommand.
/// </summary>
public interface IInsertVertexToContourCadCommand : ICadCommand
{
}
