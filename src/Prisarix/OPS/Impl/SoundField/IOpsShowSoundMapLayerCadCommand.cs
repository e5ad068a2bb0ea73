using Prisarix.Acad.CadCommand;

namespace Prisarix.OPS.Impl.SoundField;

/// <summary>
/// Context menu command that shows or hides the layer of the sound map.
/// </summary>
public interface IOpsShowSoundMapLayerCadCommand : ICadCommand
{
}
