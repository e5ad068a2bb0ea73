/*
 * Registers the modal command CW_DRAW_FROM, which calls AddCanalTraceFrom on the trace manager
 * reactor. It does so only after the current document passes isModalSpaceOfCurrentDoc.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Ifaces;

namespace Prisarix.ObjectLib.Core.CadCommand;

[CadCommand]
public sealed class DrawFrom : ICadCommand
{
    private readonly IAcadArxService _acadArxService;
    private readonly ICaeErrorMessages _caeErrorMessages;
    private readonly IScsTraceManagerReactor _scsTraceManagerReactor;

    public DrawFrom(IAcadArxService acadArxService, ICaeErrorMessages caeErrorMessages, IScsTraceManagerReactor scsTraceManagerReactor)
    {
        _acadArxService = acadArxService;
        _caeErrorMessages = caeErrorMessages;
        _scsTraceManagerReactor = scsTraceManagerReactor;
    }

    public string Group => "CWP_WS_TOOLBAR_CMDS";
    public string Name => "CW_DRAW_FROM";
    public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

    public void Invoke()
    {
        // The reactor is reached only when this test passes. Otherwise the shared error message is
        // shown and the command ends.
        if (!_acadArxService.isModalSpaceOfCurrentDoc())
        {
            _caeErrorMessages.NotModalSpaceError();
            return;
        }

        _scsTraceManagerReactor.AddCanalTraceFrom();
    }
}
