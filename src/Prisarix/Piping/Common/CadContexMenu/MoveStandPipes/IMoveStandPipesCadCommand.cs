using Prisarix.Acad.CadCommand;

namespace Prisarix.Piping.Common.CadContexMenu.MoveStandPipes;

/// <summary>
/// Marker interface through which the builder receives <see cref="MoveStandPipesCadCommand"/>.
/// </summary>
public interface IMoveStandPipesCadCommand : ICadCommand
{
}
