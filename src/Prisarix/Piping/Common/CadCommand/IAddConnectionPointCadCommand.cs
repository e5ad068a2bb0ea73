using Prisarix.Acad.CadCommand;

namespace Prisarix.Piping.Common.CadCommand;

/// <summary>
/// Marker interface through which the builder receives <see cref="AddConnectionPointCadCommand"/>.
/// </summary>
public interface IAddConnectionPointCadCommand : ICadCommand
{
}
