using Prisarix.Acad.CadCommand;

namespace Prisarix.OPS.Module.SoundMap;

/// <summary>
/// Context menu command that calculates the sound levels of the selected rooms (the sound map).
/// </summary>
public interface IOpsCalculateSoundLevelCadCommand : ICadCommand
{
}
