using Prisarix.Acad.CadCommand;

namespace Prisarix.CAE.CadContextMenu.Note;

/// <summary>
/// The command through which its menu builder receives NoteCadCommand.
/// </summary>
public interface INoteCadCommand : ICadCommand
{
}
