using Prisarix.Acad.CadCommand;

namespace Prisarix.CAE.CadContextMenu.MasterDeviceConnecting;

/// <summary>
/// The command through which its menu builder receives MasterConnectionObjectCadCommand.
/// </summary>
public interface IMasterConnectionObjectCadCommand : ICadCommand
{
}
