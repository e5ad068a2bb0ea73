/*
 * Base for context-menu commands that rotate the first selected complex about an axis the subclass
 * supplies through RotAxe. Invoke reads the angle from the height manager and wraps the complex's
 * AcId in a wrapper from the factory. It then opens the wrapper and calls ComplexRotate on its
 * complex view. The wrapper is closed in finally and disposed by the using, so it is released even
 * when rotation throws.
 */
using System.Linq;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Utils.Point3d;
using Prisarix.Acad.Module;
using Prisarix.Acad.ObjectService;

namespace Prisarix.Acad.CadContextMenu.Commands.ComplexCommands;

public abstract class ComplexRotateCadCommandBase : IComplexRotateCadCommandBase
{
    #region Fields

    private readonly IAcadHightManager _acadHightManager;
    private readonly ICadOpenService   _openService;
    private readonly IWoFactory        _woFactory;

    #endregion

    protected ComplexRotateCadCommandBase(
        ICadOpenService openService,
        IAcadHightManager acadHightManager,
        IWoFactory woFactory)
    {
        Guard.ThrowIf.Argument.IsNull(openService);
        Guard.ThrowIf.Argument.IsNull(woFactory);
        Guard.ThrowIf.Argument.IsNull(acadHightManager);

        _openService = openService;
        _acadHightManager = acadHightManager;
        _woFactory = woFactory;
    }

    #region Implementation of ICadCommand

    /// <summary>
    /// Axis passed to ComplexRotate; each subclass fixes it.
    /// </summary>
    protected abstract Point3d RotAxe { get; }
    public abstract string Name { get; }

    #endregion

    #region Implementation of ICadCommand

    public virtual string Group => "CONTEXT_MENU_COMMANDS";

    public void Invoke()
    {
        var objects = _openService.GetSelectedAcadObjects();
        Guard.ThrowIf.Variable.IsNull(objects);

        // Only the first selected object is rotated. An empty selection or a non-complex first
        // object ends the command silently.
        if (objects.FirstOrDefault() is not IAcadComplex complex)
        {
            return;
        }

        _acadHightManager.GetRotationAngle(out var angle);

        using var ws = _woFactory.NewWsWoWrapper();
        try
        {
            // The wrapper is bound to the complex's id before Open, and WoComplex is read only
            // after Open.
            ws.WorkWith(complex.AcId);
            ws.Open();
            var woComplex = ws.WoComplex;
            woComplex.ComplexRotate(angle, RotAxe);
        }
        finally
        {
            ws.Close();
        }
    }

    public CadCommandTypeEnum Type => CadCommandTypeEnum.ContextMenu;

    #endregion
}
