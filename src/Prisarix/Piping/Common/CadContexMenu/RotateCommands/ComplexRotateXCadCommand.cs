using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu.Commands.ComplexCommands;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.ObjectService;
using Prisarix.Utils.Point3d;

namespace Prisarix.Piping.Common.CadContexMenu.RotateCommands;

/// <summary>
/// Команда "Повернуть вдоль оси Х".
/// </summary>
[CadCommandAttribute]
public sealed class ComplexRotateXCadCommand : ComplexRotateCadCommandBase, IComplexRotateXCadCommand
{
    /// <summary>
	/// Конструктор.
	/// </summary>
    public ComplexRotateXCadCommand(ICadOpenService openService, IAcadHightManager acadHightManager, IWoFactory woFactory) : base(openService, acadHightManager, woFactory)
    {
    }
    
    /// <inheritdoc cref="ComplexRotateCadCommandBase.RotAxe" />
    protected override Point3d RotAxe => new(1, 0, 0);
	
    /// <inheritdoc cref="ICadCommand.Name" />
    public override string Name => "COMPLEX_ROTATE_X";
    
}
