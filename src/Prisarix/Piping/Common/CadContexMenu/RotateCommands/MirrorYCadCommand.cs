using System; 
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.CadContextMenu.Commands.RotateCommands;
using Prisarix.Acad.ObjectService;
using Prisarix.Utils.Point3d;

namespace Prisarix.Piping.Common.CadContexMenu.RotateCommands;

/// <summary>
///  Команда "Отразить по Y".
/// </summary>
[CadCommandAttribute]
public sealed class MirrorYCadCommand : RotateCadCommandBase, IMirrorYCadCommand
{
    /// <summary>
    /// Конструктор.
    /// </summary>
    public MirrorYCadCommand(ICadOpenService openService) : base(openService)
    {
    }
    
    /// <inheritdoc cref="RotateCadCommandBase.Angle" />
    public override double Angle => Math.PI;

    /// <inheritdoc cref="RotateCadCommandBase.RotAxe" />
    public override Point3d RotAxe => new(0, 1, 0);

    /// <inheritdoc cref="ICadCommand.Name" />
    public override string Name => "MIRROR_Y";
}
