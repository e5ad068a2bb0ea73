using Prisarix.Acad.CadCommand;
using Prisarix.Acad.CadContextMenu.Commands.RotateCommands;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.ObjectService;
using Prisarix.Utils.Point3d;

namespace Prisarix.Piping.Common.CadContexMenu.RotateCommands;

/// <summary>
/// Команда "Повернуть вдоль оси Х".
/// </summary>
[CadCommandAttribute]
public sealed class RotateXCadCommand : RotateWithCustomAngleCommandBase, IRotateXCadCommand
{
    /// <summary>
    /// Конструктор.
    /// </summary>
    public RotateXCadCommand(ICadOpenService openService, IAcadHightManager acadHightManager) : base(openService, acadHightManager)
    {
    }

    /// <inheritdoc cref="RotateWithCustomAngleCommandBase.RotAxe" />
    public override Point3d RotAxe => new(1, 0, 0);

    /// <inheritdoc cref="ICadCommand.Name" />
    public override string Name => "ROTATE_X";
}
