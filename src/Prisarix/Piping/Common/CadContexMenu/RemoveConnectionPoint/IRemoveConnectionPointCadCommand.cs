using Prisarix.Acad.CadCommand;

namespace Prisarix.Piping.Common.CadContexMenu.RemoveConnectionPoint;

/// <summary>
/// Marker interface through which the builder receives <see cref="RemoveConnectionPointCadCommand"/>.
/// </summary>
public interface IRemoveConnectionPointCadCommand : ICadCommand
{
}
