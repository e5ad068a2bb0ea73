/*
 * Context-menu command that reads the current selection when invoked and passes it to a newly
 * built ChangeAllUgoCommandAction. The action also receives the symbol base, type map and net
 * factory that this command got at construction. The action takes the first selected node as the
 * pattern and lets the user pick a replacement symbol. It then applies that symbol to every node
 * in the drawing that shares the pattern's symbol name.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Net;
using Prisarix.Acad.Module;
using Prisarix.Acad.ObjectService;

namespace Prisarix.Acad.CadContextMenu.Commands.ChangeUgo;

[CadCommand.CadCommand]
public sealed class ChangeAllUgoCadCommand : IChangeAllUgoCadCommand
{
    #region Fields

    private readonly ICadOpenService _openService;
    private readonly IAcadNetFactory _netFactory;

    private readonly IUgoBaseComponent _ugoBaseComponent;
    private readonly IUgoTypes         _ugoTypes;

    #endregion

    public ChangeAllUgoCadCommand(
        IUgoBaseComponent ugoBaseComponent,
        IUgoTypes ugoTypes,
        ICadOpenService openService,
        IAcadNetFactory netFactory)
    {
        Guard.ThrowIf.Argument.IsNull(netFactory);
        Guard.ThrowIf.Argument.IsNull(openService);
        Guard.ThrowIf.Argument.IsNull(ugoBaseComponent);
        Guard.ThrowIf.Argument.IsNull(ugoTypes);

        _ugoBaseComponent = ugoBaseComponent;
        _ugoTypes = ugoTypes;

        _openService = openService;
        _netFactory = netFactory;
    }

    #region Implementation of ICadCommand

    public string Group => "CONTEXT_MENU_COMMANDS";
    public string Name => "CHANGE_ALL_UGO";
    public CadCommandTypeEnum Type => CadCommandTypeEnum.ContextMenu;

    public void Invoke()
    {
        // The selection is read only when the user clicks; a null result throws through the guard
        // instead of being treated as empty.
        var objects = _openService.GetSelectedAcadObjects();
        Guard.ThrowIf.Variable.IsNull(objects);

        var action = new ChangeAllUgoCommandAction(_ugoBaseComponent, _ugoTypes, _netFactory);
        action.Invoke(objects);
    }

    #endregion
}
