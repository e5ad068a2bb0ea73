/*
 * Registers the modal command CW_REM_CANAL_FROM_TRACE, which forwards to RemCanalFromTrace on the
 * trace manager reactor, the same reactor that DrawFrom uses.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Ifaces;

namespace Prisarix.ObjectLib.Core.CadCommand;

[CadCommand]
public sealed class RemCanalFromTrace : ICadCommand
{
    private readonly IAcadArxService _acadArxService;
    private readonly ICaeErrorMessages _caeErrorMessages;
    private readonly IScsTraceManagerReactor _scsTraceManagerReactor;

    public RemCanalFromTrace(IAcadArxService acadArxService, ICaeErrorMessages caeErrorMessages, IScsTraceManagerReactor scsTraceManagerReactor)
    {
        _acadArxService = acadArxService;
        _caeErrorMessages = caeErrorMessages;
        _scsTraceManagerReactor = scsTraceManagerReactor;
    }

    public string Group => "CWP_EL_TOOLBAR_CMDS";
    public string Name => "CW_REM_CANAL_FROM_TRACE";
    public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

    public void Invoke()
    {
        // The reactor runs only when the current document passes isModalSpaceOfCurrentDoc.
        // Otherwise the shared error message is shown and the command returns.
        if (!_acadArxService.isModalSpaceOfCurrentDoc())
        {
            _caeErrorMessages.NotModalSpaceError();
            return;
        }

        _scsTraceManagerReactor.RemCanalFromTrace();
    }
}
