using Prisarix.Acad.CadCommand;

namespace Prisarix.CAE.CadContextMenu.ElementProperties;

/// <summary>
/// The command through which its menu builder receives ElementPropertiesCadCommand.
/// </summary>
public interface IElementPropertiesCadCommand : ICadCommand
{
}
