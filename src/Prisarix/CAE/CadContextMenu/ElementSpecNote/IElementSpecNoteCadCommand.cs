using Prisarix.Acad.CadCommand;

namespace Prisarix.CAE.CadContextMenu.ElementSpecNote;

/// <summary>
/// The command through which its menu builder receives ElementSpecNoteCadCommand.
/// </summary>
public interface IElementSpecNoteCadCommand : ICadCommand
{
}
