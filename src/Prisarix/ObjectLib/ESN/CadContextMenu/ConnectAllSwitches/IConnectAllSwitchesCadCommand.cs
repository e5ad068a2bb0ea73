using Prisarix.Acad.CadCommand;

namespace Prisarix.ObjectLib.ESN.CadContextMenu.ConnectAllSwitches;

/// <summary>
/// Marker interface through which the command builder receives this command.
/// </summary>
public interface IConnectAllSwitchesCadCommand : ICadCommand
{
}
