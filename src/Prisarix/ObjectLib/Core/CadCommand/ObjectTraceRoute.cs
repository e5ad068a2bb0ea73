/*
 * Exposes two-object trace routing as a modal toolbar command: Invoke first asks the ARX service
 * whether the current document is in model space, and only then hands control to the trace-manager
 * reactor.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Ifaces;

namespace Prisarix.ObjectLib.Core.CadCommand;

/// <summary>
/// Routes a trace between two objects the user picks; it needs model space.
/// </summary>
[CadCommand]
public sealed class ObjectTraceRoute : ICadCommand
{
    private readonly IAcadArxService _acadArxService;
    private readonly ICaeErrorMessages _caeErrorMessages;
    private readonly IScsTraceManagerReactor _scsTraceManagerReactor;

    /// <summary>
    /// None of the three dependencies is null-checked here, so a missing one fails only when Invoke
    /// uses it.
    /// </summary>
    public ObjectTraceRoute(IAcadArxService acadArxService, ICaeErrorMessages caeErrorMessages, IScsTraceManagerReactor scsTraceManagerReactor)
    {
        _acadArxService = acadArxService;
        _caeErrorMessages = caeErrorMessages;
        _scsTraceManagerReactor = scsTraceManagerReactor;
    }

    public string Group => "CWP_EL_TOOLBAR_CMDS";
    public string Name => "CW_OBJ_TRACE_ROUTE";
    public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

    public void Invoke()
    {
        // Returning right after the error message keeps the reactor from starting its routing
        // outside model space.
        if (!_acadArxService.isModalSpaceOfCurrentDoc())
        {
            _caeErrorMessages.NotModalSpaceError();
            return;
        }

        _scsTraceManagerReactor.TraceRouteTwoObjects();
    }
}
