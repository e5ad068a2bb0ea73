using Prisarix.Acad.CadCommand;

namespace Prisarix.Piping.Common.CadContexMenu.Update2D3DStandpipe;

/// <summary>
/// Marker interface through which the builder receives <see cref="Update2D3DStandpipeCadCommand"/>.
/// </summary>
public interface IUpdate2D3DStandpipeCadCommand : ICadCommand
{
}
