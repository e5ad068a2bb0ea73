using Prisarix.Acad.CadCommand;

namespace Prisarix.Heating.Nets.CadContextMenu.PipeSettings;

/// <summary>
/// Marker interface through which the builder receives <see cref="PipeSettingsCadCommand"/>.
/// </summary>
public interface IPipeSettingsCadCommand : ICadCommand
{
}
