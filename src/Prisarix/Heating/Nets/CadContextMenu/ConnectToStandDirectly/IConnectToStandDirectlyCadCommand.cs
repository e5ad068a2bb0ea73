using Prisarix.Acad.CadCommand;

namespace Prisarix.Heating.Nets.CadContextMenu.ConnectToStandDirectly;

/// <summary>
/// Marker interface through which the builder receives <see cref="ConnectToStandDirectlyCadCommand"/>.
/// </summary>
public interface IConnectToStandDirectlyCadCommand : ICadCommand
{
}
