using System;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.CadContextMenu.Commands.RotateCommands;
using Prisarix.Acad.ObjectService;
using Prisarix.Utils.Point3d;

namespace Prisarix.Piping.Common.CadContexMenu.RotateCommands;

/// <summary>
///  Команда "Отразить по Х".
/// </summary>
[CadCommandAttribute]
public sealed class MirrorXCadCommand : RotateCadCommandBase, IMirrorXCadCommand
{
    /// <summary>
    /// Конструктор.
    /// </summary>
    public MirrorXCadCommand(ICadOpenService openService) : base(openService)
    {
    }
    
    /// <inheritdoc cref="RotateCadCommandBase.Angle" />
    public override double Angle => Math.PI;

    /// <inheritdoc cref="RotateCadCommandBase.RotAxe" />
    public override Point3d RotAxe => new(1, 0, 0);

    /// <inheritdoc cref="ICadCommand.Name" />
    public override string Name => "MIRROR_X";
}
