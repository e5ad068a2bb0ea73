/*
 * Base for context-menu commands on complexes that share one action. Invoke reads the current
 * selection and hands it, together with the subclass's IsSingleGripMode, to a new
 * ComplexLockCommandsAction. Subclasses supply only the grip mode, group and name.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Module;
using Prisarix.Acad.ObjectService;
namespace Prisarix.Acad.CadContextMenu.Commands.ComplexCommands;

public abstract class ComplexCadCommandBase : IComplexCadCommandBase
{
    #region Fields

    private readonly ICadOpenService _openService;

    #endregion

    protected ComplexCadCommandBase(ICadOpenService openService)
    {
        Guard.ThrowIf.Argument.IsNull(openService);

        _openService = openService;
    }
    #region Implementation of ICadCommand

    public abstract bool IsSingleGripMode { get; }

    public abstract string Group { get; }
    public abstract string Name { get; }
    public CadCommandTypeEnum Type => CadCommandTypeEnum.ContextMenu;

    #endregion

    #region Implementation of ICadCommand

    public void Invoke()
    {
        var objects = _openService.GetSelectedAcadObjects();
        // A null selection throws instead of being treated as empty.
        Guard.ThrowIf.Variable.IsNull(objects);

        var action = new ComplexLockCommandsAction();
        action.Invoke(objects, IsSingleGripMode);
    }

    #endregion
}
