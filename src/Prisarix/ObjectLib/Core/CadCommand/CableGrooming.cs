/*
 * Registers the modal command CW_CABLE_GROOMING in the electrical toolbar group. It only opens the
 * cable grooming wizard from the injected service, and all checks and work happen inside that
 * wizard.
 */
using Prisarix.SCS.CableGrooming;
using Prisarix.Acad.CadCommand;

namespace Prisarix.ObjectLib.Core.CadCommand;

[CadCommand]
public sealed class CableGrooming : ICadCommand
{
    private readonly IScsCableGroomingService _scsCableGroomingService;

    public CableGrooming(IScsCableGroomingService scsCableGroomingService)
    {
        _scsCableGroomingService = scsCableGroomingService;
    }

    public string Group => "CWP_EL_TOOLBAR_CMDS";
    public string Name => "CW_CABLE_GROOMING";
    public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

    public void Invoke()
    {
        _scsCableGroomingService.ShowWizard();
    }
}
