/*
 * Defines an edit command, marked with the CadCommand attribute, that keeps creating curve
 * connectors. Invoke first asks the ARX service whether the current document passes
 * isModalSpaceOfCurrentDoc; if that check fails, it reports an error and stops. Group, Name and
 * Type expose the identifiers the command is known by.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Net;

namespace Prisarix.CAE.CadCommand.Commands;

[CadCommand]
public sealed class AddCurveTrace : ICadCommand
{
    private readonly IAcadArxService _acadArxService;
    private readonly ICaeErrorMessages _caeErrorMessages;
    private readonly IAcadNetFactory _acadNetFactory;
    private readonly IWoObjectFactory _woObjectFactory;
    public AddCurveTrace(IAcadArxService acadArxService,
        ICaeErrorMessages caeErrorMessages,
        IAcadNetFactory acadNetFactory,
        IWoObjectFactory woObjectFactory)
    {
        _acadArxService = acadArxService;
        _caeErrorMessages = caeErrorMessages;
        _acadNetFactory = acadNetFactory;
        _woObjectFactory = woObjectFactory;
    }

    public string Group => "CWP_TOOLBAR_CMDS";

    public string Name => "CW_CURVE_TRACE";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.Edit;
    
    public void Invoke()
    {
        if (!_acadArxService.isModalSpaceOfCurrentDoc())
        {
            _caeErrorMessages.NotModalSpaceError();
            return;
        }

        var node = (IAcadNode)null;
        // The loop runs at least once. Each pass builds a fresh net and passes false to
        // CreateCurveConnector, and the first null node ends the command.
        do
        {
            var net = _acadNetFactory.NewNet();
            node = _woObjectFactory.CreateCurveConnector(net, false);
        } while (node != null);
    }
}
