using Prisarix.Acad.CadCommand;

namespace Prisarix.Piping.Common.CadContexMenu.CutUpStandPipe;

/// <summary>
/// Marker interface through which the builder receives <see cref="CutUpStandPipeCadCommand"/>.
/// </summary>
public interface ICutUpStandPipeCadCommand : ICadCommand
{
}
