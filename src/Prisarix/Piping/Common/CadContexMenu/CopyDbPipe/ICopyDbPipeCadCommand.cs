using Prisarix.Acad.CadCommand;

namespace Prisarix.Piping.Common.CadContexMenu.CopyDbPipe;

/// <summary>
/// Marker interface through which the builder receives <see cref="CopyDbPipeCadCommand"/>.
/// </summary>
public interface ICopyDbPipeCadCommand : ICadCommand
{
}
