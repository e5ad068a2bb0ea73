using Prisarix.Acad.CadCommand;

namespace Prisarix.CAE.CadCommand.Commands;

/// <summary>
/// The command through which its menu builder receives ShowObjectsPropertiesCadCommand.
/// </summary>
public interface IShowObjectsPropertiesCadCommand : ICadCommand
{
}
