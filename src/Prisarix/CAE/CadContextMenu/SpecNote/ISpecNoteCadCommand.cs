using Prisarix.Acad.CadCommand;

namespace Prisarix.CAE.CadContextMenu.SpecNote;

/// <summary>
/// The command through which its menu builder receives SpecNoteCadCommand.
/// </summary>
public interface ISpecNoteCadCommand : ICadCommand
{
}
