/*
 * Wraps the trace-cut service in an object whose Invoke asks the service to make a trace cut note.
 * The service must be non-null at construction.
 */
using Prisarix.CAE;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.CadContextMenu.CreateTraceCut;

public sealed class CreateTraceCutCommandAction
{
    private readonly IScsTraceCutService _scsTraceCutService;

    public CreateTraceCutCommandAction(IScsTraceCutService scsTraceCutService)
    {
        Guard.ThrowIf.Argument.IsNull(scsTraceCutService, nameof(scsTraceCutService));

        _scsTraceCutService = scsTraceCutService;
    }

    public void Invoke()
    {
        _scsTraceCutService.MakeTraceCutNote();
    }
}
