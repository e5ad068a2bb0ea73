using Prisarix.Acad.CadContextMenu.Commands.RotateCommands;

namespace Prisarix.Piping.Common.CadContexMenu.RotateCommands;

/// <summary>
/// Marker interface through which the builder receives <see cref="RotateYCadCommand"/>.
/// </summary>
public interface IRotateYCadCommand : IRotateWithCustomAngleCommandBase
{
}
