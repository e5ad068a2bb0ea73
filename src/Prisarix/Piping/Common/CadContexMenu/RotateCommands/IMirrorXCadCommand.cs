using Prisarix.Acad.CadContextMenu.Commands.RotateCommands;

namespace Prisarix.Piping.Common.CadContexMenu.RotateCommands;

/// <summary>
/// Marker interface through which the builder receives <see cref="MirrorXCadCommand"/>.
/// </summary>
public interface IMirrorXCadCommand : IRotateCadCommandBase
{
}
