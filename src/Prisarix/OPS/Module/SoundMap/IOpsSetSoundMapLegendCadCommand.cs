using Prisarix.Acad.CadCommand;

namespace Prisarix.OPS.Module.SoundMap;

/// <summary>
/// Context menu command that places the legend of the sound map.
/// </summary>
public interface IOpsSetSoundMapLegendCadCommand : ICadCommand
{
}
