/*
 * Z-axis variant of the complex rotation command. The base class rotates the first selected
 * complex by the angle from the height manager, and this class supplies only the axis and the
 * command name.
 */
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Utils.Point3d;
using Prisarix.Acad.Module;
using Prisarix.Acad.ObjectService;

namespace Prisarix.Acad.CadContextMenu.Commands.ComplexCommands;

[CadCommand.CadCommand]
public sealed class ComplexRotateZCadCommand : ComplexRotateCadCommandBase, IComplexRotateZCadCommand
{
    public ComplexRotateZCadCommand(
        ICadOpenService    openService,
        IAcadHightManager acadHightManager,
        IWoFactory         woFactory)
        : base(openService, acadHightManager, woFactory) { }

    /// <summary>
    /// The unit Z vector, so the assembly turns in the horizontal plane.
    /// </summary>
    protected override Point3d RotAxe => new (0, 0, 1);
    public override string     Name   => "COMPLEX_ROTATE_Z";
}
