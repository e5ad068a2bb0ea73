using Prisarix.Acad.CadCommand;

namespace Prisarix.Piping.Common.CadContexMenu.RotateCommands;

/// <summary>
/// Marker interface through which the builder receives <see cref="ComplexRotateYCadCommand"/>.
/// </summary>
public interface IComplexRotateYCadCommand : Prisarix.Acad.CadContextMenu.Commands.ComplexCommands.IComplexRotateCadCommandBase
{
}
