using Prisarix.Acad.CadCommand;

namespace Prisarix.Heating.Nets.CadContextMenu.ConnectToStandAt90;

/// <summary>
/// Marker interface through which the builder receives <see cref="ConnectToStandAt90CadCommand"/>.
/// </summary>
public interface IConnectToStandAt90CadCommand : ICadCommand
{
}
