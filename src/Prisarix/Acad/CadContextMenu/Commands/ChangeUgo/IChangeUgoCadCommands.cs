using Prisarix.Acad.CadCommand;

namespace Prisarix.Acad.CadContextMenu.Commands.ChangeUgo;

/// <summary>
/// Changes the symbol (UGO) of the selected object.
/// </summary>
public interface IChangeUgoCadCommand : ICadCommand
{
}

/// <summary>
/// Changes the symbol (UGO) of every object drawn with the same symbol as the selected one.
/// </summary>
public interface IChangeAllUgoCadCommand : ICadCommand
{
}
