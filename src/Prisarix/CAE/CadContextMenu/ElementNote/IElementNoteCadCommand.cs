using Prisarix.Acad.CadCommand;

namespace Prisarix.CAE.CadContextMenu.ElementNote;

/// <summary>
/// The command through which its menu builder receives ElementNoteCadCommand.
/// </summary>
public interface IElementNoteCadCommand : ICadCommand
{
}
