using Prisarix.Acad.CadCommand;

namespace Prisarix.Piping.Common.CadContexMenu.RotateCommands;

/// <summary>
/// Marker interface through which the builder receives <see cref="ComplexRotateXCadCommand"/>.
/// </summary>
public interface IComplexRotateXCadCommand : Prisarix.Acad.CadContextMenu.Commands.ComplexCommands.IComplexRotateCadCommandBase
{
}
