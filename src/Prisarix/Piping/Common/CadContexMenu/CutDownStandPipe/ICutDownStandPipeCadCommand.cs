using Prisarix.Acad.CadCommand;

namespace Prisarix.Piping.Common.CadContexMenu.CutDownStandPipe;

/// <summary>
/// Marker interface through which the builder receives <see cref="CutDownStandPipeCadCommand"/>.
/// </summary>
public interface ICutDownStandPipeCadCommand : ICadCommand
{
}
