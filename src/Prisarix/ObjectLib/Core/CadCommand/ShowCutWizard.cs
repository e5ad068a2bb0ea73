/*
 * Registers the modal command CW_SHOW_CUT_MANGER, with the name spelled exactly as shown, which
 * opens the trace cut wizard from the injected service.
 */
using Prisarix.SCS;
using Prisarix.Acad.CadCommand;

namespace Prisarix.ObjectLib.Core.CadCommand;

[CadCommand]
public sealed class ShowCutWizard : ICadCommand
{
    private readonly IScsTraceCutService _scsTraceCutService;

    public ShowCutWizard(IScsTraceCutService scsTraceCutService)
    {
        _scsTraceCutService = scsTraceCutService;
    }

    public string Group => "CWP_EL_TOOLBAR_CMDS";
    public string Name => "CW_SHOW_CUT_MANGER";
    public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

    public void Invoke()
    {
        _scsTraceCutService.ShowWizard();
    }
}
