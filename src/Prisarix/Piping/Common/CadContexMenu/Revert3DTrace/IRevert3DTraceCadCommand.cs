using Prisarix.Acad.CadCommand;

namespace Prisarix.Piping.Common.CadContexMenu.Revert3DTrace;

/// <summary>
/// Marker interface through which the builder receives <see cref="Revert3DTraceCadCommand"/>.
/// </summary>
public interface IRevert3DTraceCadCommand : ICadCommand
{
}
