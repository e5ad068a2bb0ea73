/*
 * A context-menu UI command that, on each invocation, builds a new CreateTraceCutCommandAction
 * around the injected trace-cut service and runs it. The action asks the service to make a trace
 * cut note.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.CadContextMenu.CreateTraceCut;

[CadCommand]
public sealed class CreateTraceCutCadCommand : ICreateTraceCutCadCommand
{
    private readonly IScsTraceCutService _scsTraceCutService;

    public CreateTraceCutCadCommand(IScsTraceCutService scsTraceCutService)
    {
        // A missing service fails when the command is built rather than when it runs.
        Guard.ThrowIf.Argument.IsNull(scsTraceCutService, nameof(scsTraceCutService));
        _scsTraceCutService = scsTraceCutService;
    }

    public string Group => "CONTEXT_MENU_COMMANDS";

    public string Name => "CW_SET_TRACE_CUT";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.Ui;

    public void Invoke()
    {
        var action = new CreateTraceCutCommandAction(_scsTraceCutService);
        action.Invoke();
    }
}
