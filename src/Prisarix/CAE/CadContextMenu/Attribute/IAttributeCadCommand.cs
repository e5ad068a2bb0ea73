using Prisarix.Acad.CadCommand;

namespace Prisarix.CAE.CadContextMenu.Attribute;

/// <summary>
/// The command through which its menu builder receives AttributeCadCommand.
/// </summary>
public interface IAttributeCadCommand : ICadCommand
{
}
