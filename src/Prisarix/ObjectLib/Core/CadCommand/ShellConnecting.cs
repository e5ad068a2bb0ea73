/*
 * Registers the modal command CW_SHOW_ETMODEL, allowed only while a plan is open. It opens the
 * shell form of the injected EtModel service and does nothing else.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.CAE.CadCommand;
using Prisarix.ObjectLib.WireCommon.EtModel;

namespace Prisarix.ObjectLib.Core.CadCommand;

[CadCommand, InvokeOnlyOnOpenPlan]
public sealed class ShellConnecting : ICadCommand
{
    private readonly IEtModelService _etModelService;

    public ShellConnecting(IEtModelService etModelService)
    {
        _etModelService = etModelService;
    }

    public string Group => "CWP_TOOLBAR_CMDS";
    public string Name => "CW_SHOW_ETMODEL";
    public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

    public void Invoke()
    {
        _etModelService.ShowShellForm();
    }
}
